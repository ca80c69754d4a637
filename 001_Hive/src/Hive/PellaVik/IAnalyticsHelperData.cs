/*
 * Read-write integer counters for ad shows, banner loads, app sessions and completed matches.
 */
namespace Hive.PellaVik
{
    public interface IAnalyticsHelperData
    {
        int AppLovinShowCount { get; set; }

        int IronSourceShowCount { get; set; }

        int AdMobBannerLoadCount { get; set; }

        int AppSessionsCount { get; set; }

        int MatchesCompletedCount { get; set; }
    }
}
