/*
 * Join point that receives a billing purchase result together with a string reason kind.
 */
using Hive.AopParadigm;
using Hive.InAppPurchases;

namespace Assets.Plugins.Hive.InAppPurchases.Scripts.Aop.JoinPoints
{
    public interface IOnBillingProductReasonablePurchaseJP: IAopJoinPoint
    {
        void OnBillingProductReasonablePurchase(InAppEventArgs purchaseResult, string reasonKind);
    }
}
