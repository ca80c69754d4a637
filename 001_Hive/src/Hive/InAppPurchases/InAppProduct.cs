/*
 * Product freshness, OutOfDate 0 and Updated 1, and product type, where Undefined 0 is the unset
 * type. InAppProduct is the store item by identifier; the store tells it whether it is owned.
 */
using System;

namespace Hive.InAppPurchases
{
    public abstract class InAppProduct
    {
        protected InAppProduct(string identifier, InAppProductType productType)
        {
            Identifier = identifier;
            ProductType = productType;
        }

        public string Identifier { get; private set; }

        public InAppProductType ProductType { get; private set; }

        public abstract void Reset();

        internal abstract void SetPurchased(bool purchased, DateTime purchaseDate);
    }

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
