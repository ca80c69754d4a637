/*
 * Wraps the PellaVik settings as a host plugin. When the host runs it, AnalyticsHelper gets the
 * counters and hears of the app's launch, and the AppsFlyer, AppLovin and advertising managers
 * start with their settings.
 */
namespace Hive.PellaVik
{
    internal class PellaVikPlugin : IHivePlugin
    {
        private readonly PellaVikExtension _settings;

        public PellaVikPlugin(PellaVikExtension settings)
        {
            _settings = settings;
        }

        public string Name
        {
            get { return "PellaVik"; }
        }

        public void Run()
        {
            AnalyticsHelper.Data = _settings.AnalyticsData;
            HiveFoundation.Instance.Launch += AnalyticsHelper.OnAppLaunch;

            LLAppsflyerManager.Run(_settings.AppsflyerSettings);
            LLAppLovinManager.Run(_settings.AppLovinSettings);
            AdvertisingManager.Instance.Run(_settings.AdvertisingManagerSettings);
        }
    }
}
