/*
 * Join point that receives the InAppEventArgs of a billing product purchase.
 */
using Hive.AopParadigm;
using Hive.InAppPurchases;

namespace Hive.InAppPurchases.Aop.JoinPoints
{
    public interface IOnBillingProductPurchaseJP : IAopJoinPoint
    {
        void OnBillingProductPurchase(InAppEventArgs purchaseResult);
    }
}
