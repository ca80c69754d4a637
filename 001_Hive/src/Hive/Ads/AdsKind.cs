/*
 * Ad kinds: Undefined is 0, then Interstitial 1, RewardedVideo 2 and Banner 3.
 */
namespace Hive.Ads
{
	public enum AdsKind
	{
        Undefined = 0,
        Interstitial,
        RewardedVideo,
        Banner,
	}
}
