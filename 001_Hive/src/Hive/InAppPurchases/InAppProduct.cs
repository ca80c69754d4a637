/*
 * Product freshness, OutOfDate 0 and Updated 1, and product type, where Undefined 0 is the unset
 * type.
 */
namespace Hive.InAppPurchases
{
    public enum InAppProductState
    {
        OutOfDate = 0,
        Updated = 1,
    }
    
    public enum InAppProductType
    {
        Undefined = 0,
        Consumable = 1,
        NonConsumable = 2,
        AutoRenewableSubscription = 3,
    }
} // namespace Hive.InAppPurchases
