/*
 * Combinable analytics service flags, one bit each, with values 1, 2, 4, 8 and 16.
 */
using System;

namespace Hive.PellaVik
{
    [Flags]
    public enum AnalyticsServices
    {
        None = 0,
        AppsFlyer = 1,
        Tenjin = 1 << 1,
        UnityAnalytics = 1 << 2,
        Facebook = 1 << 3,
        Tapjoy = 1 << 4,

        /// <summary>
        /// These presets are 28 (4, 8 and 16) and 29 (which adds 1); both leave out bit value 2,
        /// which All's 31 includes.
        /// </summary>
        WithoutTenjinAndAppsFlyer = Facebook | UnityAnalytics | Tapjoy,
        WithoutTenjin = AppsFlyer | UnityAnalytics | Facebook | Tapjoy,

        All = AppsFlyer | Tenjin | UnityAnalytics | Facebook | Tapjoy,
    }
}
