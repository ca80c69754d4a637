/*
 * Definition and advice of the ad show join point, carrying the AdsKind shown.
 */
using Hive.AopParadigm;
using Hive.Ads;

namespace Hive.Impl.AopParadigm.JoinPoints.Ads
{
	public class OnAdsShowJPD : JoinPointDefinition<IOnAdsShowJP>
	{
		protected override void invokeListener(IOnAdsShowJP listener, object[] args)
		{
			listener.OnAdsShow((AdsKind)args[0]);
		}
	}

	public static class OnAdsShowJPA
	{
		public static void OnAdsShow(this JoinPointsAdsAdvicesScope aopAdvice, AdsKind adsKind)
		{
			AOP.ProcessAdvice<IOnAdsShowJP>(adsKind);
		}
	}
}
