/*
 * String key constants for the ad priority list and ad priority weights preferences.
 */
namespace Hive.PellaVik
{
    public static class GamePrefs
    {
		public const string AD_PRIORITY_LIST = "LL_AdPriorityList";
		public const string AD_PRIORITY_WEIGHTS = "LL_AdPriorityWeights";
    }
}
