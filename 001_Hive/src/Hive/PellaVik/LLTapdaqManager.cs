/*
 * Drives the Tapdaq interstitial (used for cross-promo) through the static methods of its Java
 * class; a show passes a wrapped callback that raises OnTapdaqInterstitialFinish when it closes.
 */
using System;

namespace Hive.PellaVik
{
    public sealed class LLTapdaqManager
    {
        const string METHOD_IS_INTERSTITIAL_READY = "LLTapdaqIsInterstitialReady";
        const string METHOD_SHOW_INTERSTITIAL = "LLTapdaqShowInterstitial";

        public static event Action OnTapdaqInterstitialFinish;

        public static bool IsInterstitialAvailable
        {
            get { return LLAndroidJavaSingletone<LLTapdaqManager>.CallStatic<bool>(METHOD_IS_INTERSTITIAL_READY); }
        }

        public static void ShowInterstitial()
        {
            LLAndroidJavaSingletone<LLTapdaqManager>.CallStatic(METHOD_SHOW_INTERSTITIAL, LLAndroidJavaCallback.ProxyCallback(new Action(InterstitialDidDismiss), -1f));
        }

        static void InterstitialDidDismiss()
        {
            if (OnTapdaqInterstitialFinish != null)
            {
                OnTapdaqInterstitialFinish();
            }
        }
    }
}
