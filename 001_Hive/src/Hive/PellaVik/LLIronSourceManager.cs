/*
 * Drives the IronSource Android plugin through the static methods of its Java class. Videos and
 * interstitials are asked for readiness each time; an interstitial is loaded on request. Each show
 * passes the Java side wrapped callbacks for opened and closed, which raise the public events.
 */
using System;

namespace Hive.PellaVik
{
    /// <summary>
    /// Every member is static and each call goes to the Java side through LLAndroidJavaSingletone
    /// with this class as its type argument.
    /// </summary>
    public sealed class LLIronSourceManager
    {
        const string METHOD_IS_VIDEO_AVAILABLE = "LLIronSourceIsVideoAvailable";
        const string METHOD_IS_INTERSTITIAL_AVAILABLE = "LLIronSourceIsInterstitialAvailable";
        const string METHOD_REQUEST_INTERSTITIAL = "LLIronSourceRequestInterstitial";
        const string METHOD_SHOW_INTERSTITIAL = "LLIronSourceShowInterstitial";
        const string METHOD_SHOW_VIDEO = "LLIronSourceShowVideo";

        public static event Action<bool> OnIronSourceVideoShow;
        public static event Action<bool> OnIronSourceVideoFinish;
        public static event Action<bool> OnIronSourceInterstitialShow;
        public static event Action OnIronSourceInterstitialFinish;
        public static event Action<string> OnIronSourceBannerDidLoad;

        /// <summary>
        /// Each read is a fresh call across the Java bridge; nothing is cached here, so two reads
        /// can disagree.
        /// </summary>
        public static bool IsVideoAvailable
        {
            get { return LLAndroidJavaSingletone<LLIronSourceManager>.CallStatic<bool>(METHOD_IS_VIDEO_AVAILABLE); }
        }

        public static bool IsInterstitialAvailable
        {
            get { return LLAndroidJavaSingletone<LLIronSourceManager>.CallStatic<bool>(METHOD_IS_INTERSTITIAL_AVAILABLE); }
        }

        /// <summary>
        /// Nothing here reports when the requested interstitial has loaded; IsInterstitialAvailable
        /// has to be asked again.
        /// </summary>
        public static void RequestInterstitial()
        {
            LLAndroidJavaSingletone<LLIronSourceManager>.CallStatic(METHOD_REQUEST_INTERSTITIAL);
        }

        public static void ShowInterstitial()
        {
            // Two wrapped callbacks go to Java, one reporting the show with a flag and one
            // reporting the close with none, both wrapped with -1f.
            LLAndroidJavaSingletone<LLIronSourceManager>.CallStatic(METHOD_SHOW_INTERSTITIAL, LLAndroidJavaCallback.ProxyCallback(new Action<bool>(InterstitialDidShow), -1f), LLAndroidJavaCallback.ProxyCallback(new Action(InterstitialDidClose), -1f));
        }

        public static void ShowVideo()
        {
            // The finish callback is wrapped with 0.05f rather than the -1f used for the show
            // callback, so the two callbacks are not wrapped alike.
            LLAndroidJavaSingletone<LLIronSourceManager>.CallStatic(METHOD_SHOW_VIDEO, LLAndroidJavaCallback.ProxyCallback(new Action<bool>(VideoDidShow), -1f), LLAndroidJavaCallback.ProxyCallback(new Action<bool>(VideoDidFinish), 0.05f));
        }

        /// <summary>
        /// Each callback checks for subscribers first, so a Java report with no listener does
        /// nothing.
        /// </summary>
        static void InterstitialDidShow(bool result)
        {
            if (OnIronSourceInterstitialShow != null)
            {
                OnIronSourceInterstitialShow(result);
            }
        }

        static void InterstitialDidClose()
        {
            if (OnIronSourceInterstitialFinish != null)
            {
                OnIronSourceInterstitialFinish();
            }
        }

        static void VideoDidShow(bool result)
        {
            if (OnIronSourceVideoShow != null)
            {
                OnIronSourceVideoShow(result);
            }
        }

        /// <summary>
        /// Passes on the flag that the Java side reports at the end of a video.
        /// </summary>
        static void VideoDidFinish(bool result)
        {
            if (OnIronSourceVideoFinish != null)
            {
                OnIronSourceVideoFinish(result);
            }
        }
    }
}
