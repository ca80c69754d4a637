/*
 * Purchase result codes: None 0 means unset, Ok is 1, and the other outcomes run from Cancelled 2
 * to BadRequestException 12.
 */
using System;

namespace Hive.InAppPurchases
{
    public enum InAppResultCodes
    {
        None = 0,
        Ok,
        Cancelled,
        Failed,
        NotSupported,
        ServiceUnavailabe,
        ItemUnavailable,
        ItemAlreadyOwned,
        VerificationFailed,
        CannotMakePayment,
        UnknownException,
        InvalidOperationException,
        BadRequestException,
    }
} // namespace Hive.InAppPurchases
