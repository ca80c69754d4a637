/*
 * Drives the AdMob banner through the static methods of its Java class. The first listener of
 * OnBannerLoad makes the Java side create and load the banner, which then reports each load
 * a frame later through a wrapped callback.
 */
using System;

namespace Hive.PellaVik
{
    public sealed class LLAdmobManager
    {
        const string METHOD_INIT = "LLAdmobInit";
        const string METHOD_SHOW_BANNER = "LLAdmobShowBanner";
        const string METHOD_HIDE_BANNER = "LLAdmobHideBanner";

        private static Action<bool> _onBannerLoad;

        public static event Action<bool> OnBannerLoad
        {
            add
            {
                var first = _onBannerLoad == null;
                _onBannerLoad += value;
                if (first)
                {
                    LLAndroidJavaSingletone<LLAdmobManager>.CallStatic(METHOD_INIT, LLAndroidJavaCallback.ProxyCallback(new Action<bool>(BannerDidLoad), 0f));
                }
            }
            remove { _onBannerLoad -= value; }
        }

        public static void ShowBanner()
        {
            LLAndroidJavaSingletone<LLAdmobManager>.CallStatic(METHOD_SHOW_BANNER);
        }

        public static void HideBanner()
        {
            LLAndroidJavaSingletone<LLAdmobManager>.CallStatic(METHOD_HIDE_BANNER);
        }

        static void BannerDidLoad(bool result)
        {
            if (_onBannerLoad != null)
            {
                _onBannerLoad(result);
            }
        }
    }
}
