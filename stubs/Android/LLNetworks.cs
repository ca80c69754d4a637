/*
 * Stands in for the LLLibSet Java plug-ins of the ad and analytics networks (com.lllibset.*:
 * IronSource, AdMob, Tapdaq, the studio's cross-promo, Tapjoy, Tenjin). Videos, cross-promo and
 * Tapdaq ads are always loaded, an IronSource interstitial loads when requested and is used up by
 * its show, and the AdMob banner loads when created and again when shown. A show calls back opened, then closed. Every
 * call and event is recorded for tests to read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.lllibset.LLIronSourceManager
{
    public static class LLIronSourceManager
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool InterstitialLoaded;

        public static bool LLIronSourceIsVideoAvailable() { return true; }
        public static bool LLIronSourceIsInterstitialAvailable() { return InterstitialLoaded; }
        public static void LLIronSourceRequestInterstitial() { Calls.Add("request interstitial"); InterstitialLoaded = true; }

        public static void LLIronSourceShowInterstitial(AndroidJavaProxy opened, AndroidJavaProxy closed)
        {
            Calls.Add("interstitial");
            opened.Invoke("onInvoke", new object[] { InterstitialLoaded });
            if (InterstitialLoaded)
            {
                InterstitialLoaded = false;
                closed.Invoke("onInvoke", new object[0]);
            }
        }

        public static void LLIronSourceShowVideo(AndroidJavaProxy opened, AndroidJavaProxy finished)
        {
            Calls.Add("video");
            opened.Invoke("onInvoke", new object[] { true });
            finished.Invoke("onInvoke", new object[] { true });
        }
    }
}

namespace com.lllibset.LLAdmobManager
{
    public static class LLAdmobManager
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool BannerVisible;
        private static AndroidJavaProxy _bannerLoaded;

        public static void LLAdmobInit(AndroidJavaProxy bannerLoaded)
        {
            Calls.Add("init");
            BannerVisible = false;
            _bannerLoaded = bannerLoaded;
            _bannerLoaded.Invoke("onInvoke", new object[] { true });
        }

        public static void LLAdmobShowBanner()
        {
            Calls.Add("show banner");
            BannerVisible = true;
            _bannerLoaded.Invoke("onInvoke", new object[] { true });
        }

        public static void LLAdmobHideBanner() { Calls.Add("hide banner"); BannerVisible = false; }
    }
}

namespace com.lllibset.LLTapdaqManager
{
    public static class LLTapdaqManager
    {
        public static readonly List<string> Calls = new List<string>();

        public static bool LLTapdaqIsInterstitialReady() { return true; }

        public static void LLTapdaqShowInterstitial(AndroidJavaProxy dismissed)
        {
            Calls.Add("interstitial");
            dismissed.Invoke("onInvoke", new object[0]);
        }
    }
}

namespace com.lllibset.LLCrossPromoManager
{
    public static class LLCrossPromoManager
    {
        public static readonly List<string> Calls = new List<string>();

        public static bool LLCrossPromoIsAvailable() { return true; }

        public static void LLCrossPromoShow(AndroidJavaProxy finished)
        {
            Calls.Add("promo");
            finished.Invoke("onInvoke", new object[0]);
        }
    }
}

namespace com.lllibset.LLTapjoyManager
{
    public static class LLTapjoyManager
    {
        public static readonly List<string> Events = new List<string>();

        public static void LLTapjoyLogEvent(string name) { Events.Add(name); }
    }
}

namespace com.lllibset.LLTenjinManager
{
    public static class LLTenjinManager
    {
        public static readonly List<string> Events = new List<string>();
        public static readonly List<string[]> Purchases = new List<string[]>();

        /// <summary>
        /// The value argument is dropped and only the event name is recorded, whereas Tenjin's
        /// plug-in sends the value with the event.
        /// </summary>
        public static void LLTenjinLogEvent(string name, string value) { Events.Add(name); }

        public static void LLTenjinLogPurchase(string productId, string currency, int quantity, string price, string purchaseData, string signature)
        {
            Purchases.Add(new[] { productId, currency, quantity.ToString(), price, purchaseData, signature });
        }
    }
}
