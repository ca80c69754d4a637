/*
 * Result of a purchase or a restore: the store's result code, the products it concerns and, for a
 * purchase, the store's receipt and signature. Succeeded only for InAppResultCodes.Ok.
 */
using System;

namespace Hive.InAppPurchases
{
    public class InAppEventArgs : EventArgs
    {
        public InAppEventArgs(InAppResultCodes resultCode, InAppProduct[] products, string receipt, string signature)
        {
            ResultCode = resultCode;
            Products = products;
            Receipt = receipt;
            Signature = signature;
        }

        public InAppResultCodes ResultCode { get; private set; }

        public bool Succeeded
        {
            get { return ResultCode == InAppResultCodes.Ok; }
        }

        public InAppProduct[] Products { get; private set; }

        public string Receipt { get; private set; }

        public string Signature { get; private set; }
    }
} // namespace Hive.InAppPurchases
