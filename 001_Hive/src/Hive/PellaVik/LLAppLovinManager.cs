/*
 * Drives the AppLovin Android plugin through the static methods of its Java class. Run records the
 * enabled flag and calls native init only when it is enabled. While disabled, the readiness checks
 * return false without calling Java, so the show calls do nothing. Each show first confirms
 * readiness, then passes the Java side three wrapped callbacks for presented, clicked and
 * dismissed. Those callbacks log and raise the matching public events.
 */
using System;
using UnityEngine;
using AOT;

namespace Hive.PellaVik
{
    public sealed class LLAppLovinManager
    {
        #region members and fields

        const string STRING_EMPTY = "";

        /// <summary>
        /// Names of static methods on the Java class reached through LLAndroidJavaSingletone. Each
        /// must match the Java side exactly, or the call fails at runtime.
        /// </summary>
        const string METHOD_INIT = "LLApplovinInit";
        const string METHOD_IS_VIDEO_READY = "LLApplovinIsVideoReady";
        const string METHOD_IS_INTERSTITIAL_READY = "LLApplovinIsInterstitialReady";
        const string METHOD_SHOW_INTERSTITIAL = "LLApplovinShowInterstitial";
        const string METHOD_SHOW_VIDEO = "LLApplovinShowVideo";

        #endregion

        /// <summary>
        /// Set only by Run, so before Run it is false and every availability check and show call
        /// does nothing.
        /// </summary>
        public static bool Enabled { get; private set; }

        #region private delegates

        /// <summary>
        /// Signatures named in the MonoPInvokeCallback attributes below: one takes the presented
        /// result and one takes no arguments.
        /// </summary>
        private delegate void LLAppLovinNativeDelegateStatus(bool result);

        private delegate void LLAppLovinNativeDelegate();

        #endregion
        #region public API
        /// <summary>
        /// Events raised from the native callbacks, where the bool says whether the ad opened.
        /// Handlers are optional because each raise is null-checked.
        /// </summary>
        public static event Action<bool> OnAppLovinVideoShow;
        public static event Action OnAppLovinVideoFinish;
        public static event Action OnAppLovinVideoClicked;
        public static event Action<bool> OnAppLovinInterstitialShow;
        public static event Action OnAppLovinInterstitialFinish;
        public static event Action OnAppLovinInterstitialClicked;
        #endregion

        #region internal API

        /// <summary>
        /// The flag is stored even when it is false, so a later Run with a disabled config turns
        /// the manager off.
        /// </summary>
        internal static void Run(LLAppLovinSettings settings)
        {
            Enabled = settings.Enabled;
            if (!Enabled)
            {
                return;
            }
            LLAndroidJavaSingletone<LLAppLovinManager>.CallStatic(METHOD_INIT);
        }

        #endregion

        #region functions
        public static bool IsInterstitialAvailable(string zoneIdentifier = STRING_EMPTY)
        {
            if (!Enabled)
            {
                return false;
            }

            // The answer comes straight from the Java readiness method with no caching, so each
            // check is a Java call.
            return LLAndroidJavaSingletone<LLAppLovinManager>.CallStatic<bool>(METHOD_IS_INTERSTITIAL_READY);
        }

        public static bool IsVideoAvailable(string zoneIdentifier = STRING_EMPTY)
        {
            if (!Enabled)
            {
                return false;
            }

            return LLAndroidJavaSingletone<LLAppLovinManager>.CallStatic<bool>(METHOD_IS_VIDEO_READY);
        }

        public static void ShowInterstitial(string zoneIdentifier = STRING_EMPTY)
        {
            if (IsInterstitialAvailable(zoneIdentifier))
            {
                // Passes the present, click and dismiss handlers, each wrapped with delay -1. The
                // Java side later calls them to raise the interstitial events.
                LLAndroidJavaSingletone<LLAppLovinManager>.CallStatic(METHOD_SHOW_INTERSTITIAL, LLAndroidJavaCallback.ProxyCallback(new Action<bool>(InterstitialDidPresent), -1f), LLAndroidJavaCallback.ProxyCallback(new Action(InterstitialClicked), -1f), LLAndroidJavaCallback.ProxyCallback(new Action(InterstitialDidDismiss), -1f));
            }
        }

        public static void ShowVideo(string zoneIdentifier = STRING_EMPTY)
        {
            if (IsVideoAvailable(zoneIdentifier))
            {
                // Same as for interstitials, except that the dismiss handler is wrapped with 0.05
                // instead of -1.
                LLAndroidJavaSingletone<LLAppLovinManager>.CallStatic(METHOD_SHOW_VIDEO, LLAndroidJavaCallback.ProxyCallback(new Action<bool>(VideoDidPresent), -1f), LLAndroidJavaCallback.ProxyCallback(new Action(VideoClicked), -1f), LLAndroidJavaCallback.ProxyCallback(new Action(VideoDidDismiss), 0.05f));
            }
        }

        /// <summary>
        /// Logs only a successful open, but raises OnAppLovinInterstitialShow for either result, so
        /// listeners also hear about a failed show.
        /// </summary>
        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegateStatus))]
        static void InterstitialDidPresent(bool result)
        {
            if (result)
            {
                CustomDebug.Log("AppLovin interstitial opened");
            }
            if (OnAppLovinInterstitialShow != null)
            {
                OnAppLovinInterstitialShow(result);
            }
        }

        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegate))]
        static void InterstitialDidDismiss()
        {
            CustomDebug.Log("AppLovin interstitial closed");
            if (OnAppLovinInterstitialFinish != null)
            {
                OnAppLovinInterstitialFinish();
            }
        }

        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegate))]
        static void InterstitialClicked()
        {
            CustomDebug.Log("AppLovin interstitial clicked");
            if (OnAppLovinInterstitialClicked != null)
            {
                OnAppLovinInterstitialClicked();
            }
        }

        /// <summary>
        /// Same as InterstitialDidPresent for videos: only a success is logged, and the event
        /// carries the result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegateStatus))]
        static void VideoDidPresent(bool result)
        {
            if (result)
            {
                CustomDebug.Log("AppLovin video opened");
            }
            if (OnAppLovinVideoShow != null)
            {
                OnAppLovinVideoShow(result);
            }
        }
        /// <summary>
        /// Raises OnAppLovinVideoFinish, reached through the wrapper that ShowVideo gave the 0.05
        /// delay.
        /// </summary>
        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegate))]
        static void VideoDidDismiss()
        {
            CustomDebug.Log("AppLovin video closed");
            if (OnAppLovinVideoFinish != null)
            {
                OnAppLovinVideoFinish();
            }
        }

        [MonoPInvokeCallback(typeof(LLAppLovinNativeDelegate))]
        static void VideoClicked()
        {
            CustomDebug.Log("AppLovin video clicked");
            if (OnAppLovinVideoClicked != null)
            {
                OnAppLovinVideoClicked();
            }

        }

        #endregion
    }
}
