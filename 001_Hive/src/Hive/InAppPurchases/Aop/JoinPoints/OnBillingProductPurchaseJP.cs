/*
 * Declares the purchase join point and an extension that publishes a purchase result to its
 * listeners through AOP.ProcessAdvice.
 */
using Hive.AopParadigm;
using Hive.InAppPurchases;

namespace Hive.InAppPurchases.Aop.JoinPoints
{
	public class OnBillingProductPurchaseJPD : JoinPointDefinition<IOnBillingProductPurchaseJP>
	{		
		protected override void invokeListener(IOnBillingProductPurchaseJP listener, object[] args)
		{
			// A first argument that is not InAppEventArgs throws InvalidCastException.
			listener.OnBillingProductPurchase((InAppEventArgs)args[0]);
		}
	}

	public static class OnBillingProductPurchaseJPA
	{
		public static void OnBillingProductPurchase(this JoinPointsBillingAdvicesScope aopAdvice, InAppEventArgs purchaseResult)
		{
			AOP.ProcessAdvice<IOnBillingProductPurchaseJP>(purchaseResult);
		}
	}
}
