/*
 * Stands in for the AppLovin and AppsFlyer Java plug-ins (com.lllibset.LLAppLovinManager and
 * com.lllibset.LLAppsflyerManager): an ad is ready once the SDK is initialised, and a show calls
 * back presented, then dismissed; every call is recorded for tests to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.lllibset.LLAppLovinManager
{
    public static class LLAppLovinManager
    {
        public const string CALLBACK = "onInvoke";

        public static readonly List<string> Calls = new List<string>();
        public static bool Initialized;

        public static void LLApplovinInit() { Calls.Add("init"); Initialized = true; }
        public static bool LLApplovinIsVideoReady() { return Initialized; }
        public static bool LLApplovinIsInterstitialReady() { return Initialized; }
        /// <summary>
        /// The clicked proxy is never called, so no click is ever reported; the device plug-in
        /// would call it when the ad is tapped.
        /// </summary>
        public static void LLApplovinShowInterstitial(AndroidJavaProxy presented, AndroidJavaProxy clicked, AndroidJavaProxy dismissed) { Show("interstitial", presented, dismissed); }
        public static void LLApplovinShowVideo(AndroidJavaProxy presented, AndroidJavaProxy clicked, AndroidJavaProxy dismissed) { Show("video", presented, dismissed); }

        private static void Show(string kind, AndroidJavaProxy presented, AndroidJavaProxy dismissed)
        {
            Calls.Add(kind);
            presented.Invoke(CALLBACK, new object[] { true });
            dismissed.Invoke(CALLBACK, new object[0]);
        }
    }
}

namespace com.lllibset.LLAppsflyerManager
{
    public static class LLAppsflyerManager
    {
        public class Event
        {
            public string Name;
            public Dictionary<string, string> Values = new Dictionary<string, string>();
        }

        public static string DevKey;
        public static readonly List<Event> Events = new List<Event>();
        public static readonly List<string[]> Purchases = new List<string[]>();
        private static readonly string _userId = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "-" + new System.Random().Next();

        /// <summary>
        /// The debug flag is ignored; only the key is kept.
        /// </summary>
        public static void LLInit(string devKey, bool debug) { DevKey = devKey; }
        public static string LLGetUserID() { return _userId; }

        public static void LLLogRichEvent(string name, int count, string[] keys, string[] values)
        {
            var e = new Event { Name = name };
            for (var i = 0; i < count; i++)
                e.Values[keys[i]] = values[i];
            Events.Add(e);
        }

        public static void LLLogPurchase(string publicKey, string signature, string purchaseData, string currency, string price)
        {
            Purchases.Add(new[] { publicKey, signature, purchaseData, currency, price });
        }
    }
}
