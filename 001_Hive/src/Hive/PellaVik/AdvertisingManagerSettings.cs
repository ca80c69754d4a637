/*
 * Carries the ad setup options: every ad type and cross-promo autoshow start enabled, the start
 * autoshow waits 0.2 seconds by default, and two config URLs and an audio manager come with them.
 */
using System;

namespace Hive.PellaVik
{
    [Serializable]
    public class AdvertisingManagerSettings
    {
        public AdvertisingManagerSettings()
        {
            EnableCrossPromo = true;
            AutoshowCrossPromo = true;
            AutoshowCrossPromoOnStart = true;
            EnableInterstitial = true;
            EnableRewardedVideo = true;
            EnableBanner = true;
            AudioManager = new LLAudioManagerWrapper();
        }

        public bool EnableCrossPromo { get; set; }
        public bool AutoshowCrossPromo { get; set; }
        public bool AutoshowCrossPromoOnStart { get; set; }
        public bool EnableBanner { get; set; }
        public bool EnableInterstitial { get; set; }
        public bool EnableRewardedVideo { get; set; }
        public float AutoshowCrossPromoOnStartDelay = AdvertisingManager.CROSSPROMO_SHOW_DELAY;
        public CrossPromoType CrossPromoDefaultNetwork = CrossPromoType.Tapdaq;
        public string AdsConfigUrl;
        public string RevenueConfigUrl;

        /// <summary>
        /// Excluded from serialization, so its value never comes from serialized data; the
        /// constructor supplies a new wrapper.
        /// </summary>
        [NonSerialized]
        public ILLAudioManager AudioManager;
    }
}
