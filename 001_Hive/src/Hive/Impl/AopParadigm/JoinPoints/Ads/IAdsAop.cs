/*
 * Ad join points for click and show, each receiving the AdsKind involved.
 */
using Hive.AopParadigm;
using Hive.Ads;

namespace Hive.Impl.AopParadigm.JoinPoints.Ads
{
    public interface IOnAdsClickJP: IAopJoinPoint
    {
        void OnAdsClick(AdsKind adsKind);
    }

    public interface IOnAdsShowJP : IAopJoinPoint
    {
        void OnAdsShow(AdsKind adsKind);
    }
} // namespace Hive.Impl.AopParadigm.JoinPoints.Ads
