/*
 * Declares a purchase join point that also carries a reason string, with an extension on the
 * billing scope that publishes both values.
 */
using Hive.AopParadigm;
using Hive.InAppPurchases;

namespace Assets.Plugins.Hive.InAppPurchases.Scripts.Aop.JoinPoints
{
	public class OnBillingProductReasonablePurchaseJPD : JoinPointDefinition<IOnBillingProductReasonablePurchaseJP>
	{		
		protected override void invokeListener(IOnBillingProductReasonablePurchaseJP listener, object[] args)
		{
			// The cast accepts a null reason; any other non-string second argument throws
			// InvalidCastException.
			listener.OnBillingProductReasonablePurchase((InAppEventArgs)args[0], (string) args[1]);
		}
	}

	public static class OnBillingProductReasonablePurchaseJPA
	{
		public static void OnBillingProductReasonablePurchase(this JoinPointsBillingAdvicesScope aopAdvice, InAppEventArgs purchaseResult, string reasonKind)
		{
			AOP.ProcessAdvice<IOnBillingProductReasonablePurchaseJP>(purchaseResult, reasonKind);
		}
	}
}
