/*
 * PellaVik settings in the app profile: the analytics counters to keep, the ads setup, whether
 * subscriptions are reported to Veltano, and the AppsFlyer and AppLovin settings.
 */
using System;
using Hive.Application;

namespace Hive.PellaVik
{
    [Serializable]
    public sealed class PellaVikExtension : AppProfileExtension
    {
        [NonSerialized]
        public IAnalyticsHelperData AnalyticsData;

        public AdvertisingManagerSettings AdvertisingManagerSettings = new AdvertisingManagerSettings();

        public bool SendSubscriptionsToVeltano;

        public LLAppsflyerSettings AppsflyerSettings = new LLAppsflyerSettings();

        public LLAppLovinSettings AppLovinSettings = new LLAppLovinSettings();
    }
}
