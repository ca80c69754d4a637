/*
 * The analytics counters as saved data.
 */
using System;

namespace Hive.PellaVik
{
    /// <summary>
    /// Five counters that start at zero; nothing in this class changes them, so callers make every
    /// increment and save.
    /// </summary>
    [Serializable]
    public class LLAnalyticsData : IAnalyticsHelperData
    {
        public int AppLovinShowCount { get; set; }
        public int IronSourceShowCount { get; set; }
        public int AdMobBannerLoadCount { get; set; }
        public int AppSessionsCount { get; set; }
        public int MatchesCompletedCount { get; set; }
    }
}
