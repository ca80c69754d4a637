/*
 * Wraps the advertising manager so ad calls follow the premium flag in persisted Player data. For
 * premium accounts, interstitial requests report true without showing anything; when no
 * interstitial is available they report false. Banners are shown only for non-premium accounts,
 * while rewarded video has no premium check.
 */
using System;
using Hive.IO.StorageFiles;
using Hive.PellaVik;
using PolyArtbook.Serialization;

namespace PolyArtbook
{
    public static class AdsHelper
    {
        public static bool HasInterstitial { get { return AdvertisingManager.Instance.IsInterstitialAvailable(String.Empty); } }

        public static void ShowInterstitial(string analyticsKey, float delay = 0f, Action<bool> callback = null)
        {
            // Premium accounts get true immediately, so callers continue as they would after a
            // finished ad.
            if (StorageFileSingleton<Player>.Instance.PremiumAccount)
            {
                if (callback != null)
                    callback(true);

                return;
            }

            if (!HasInterstitial)
            {
                if (callback != null)
                    callback(false);

                return;
            }

            AdvertisingManager.Instance.ShowInterstitial(analyticsKey, callback);
        }

        public static bool HasRewardedVideo { get { return AdvertisingManager.Instance.IsVideoAvailable(String.Empty); } }

        /// <summary>
        /// Not gated by premium; reports false when no video is available.
        /// </summary>
        public static void ShowRewaredVideo(string analyticsKey, Action<bool> callback)
        {
            if (!HasRewardedVideo)
            {
                if (callback != null)
                    callback(false);

                return;
            }

            AdvertisingManager.Instance.ShowVideo(String.Empty, analyticsKey, callback);
        }

        public static bool HasCrossPromo { get { return AdvertisingManager.Instance.IsCrossPromoAvailable; } }

        public static void ShowCrossPromo()
        {
            AdvertisingManager.Instance.ShowCrossPromo(0f, 0f);
        }

        /// <summary>
        /// Adding and removing go straight to the manager's static event, so handlers stay attached
        /// until they are removed explicitly.
        /// </summary>
        public static event Action<bool> BannerVisibilityChanged
        {
            add { AdvertisingManager.OnBannerVisibilityChanged += value; }
            remove { AdvertisingManager.OnBannerVisibilityChanged -= value; }
        }

        public static bool BannerShown { get { return AdvertisingManager.Instance.IsBannerShowing; } }

        public static void ShowBanner()
        {
            if (!StorageFileSingleton<Player>.Instance.PremiumAccount)
            {
                AdvertisingManager.Instance.ShowBanner();
            }
        }

        public static void HideBanner()
        {
            AdvertisingManager.Instance.HideBanner();
        }

        public static void DisableAds()
        {
            // Does nothing for non-premium accounts; for premium it hides the banner and disables
            // all three ad kinds.
            if (!StorageFileSingleton<Player>.Instance.PremiumAccount) return;

            HideBanner();
            AdvertisingManager.Instance.EnableCrossPromo = false;
            AdvertisingManager.Instance.EnableInterstitial = false;
            AdvertisingManager.Instance.EnableBanner = false;
        }
    }
}
