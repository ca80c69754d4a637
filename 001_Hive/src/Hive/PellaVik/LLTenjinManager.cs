/*
 * Forwards analytics events and purchases to the Tenjin plugin's Java class. The purchase argument
 * order must match the Java method: product, currency, quantity, price, purchase JSON, signature.
 */
namespace Hive.PellaVik
{
    public sealed class LLTenjinManager
    {
        const string METHOD_LOG_EVENT = "LLTenjinLogEvent";
        const string METHOD_LOG_PURCHASE = "LLTenjinLogPurchase";

        public static void LogEvent(string eventName, string value)
        {
            LLAndroidJavaSingletone<LLTenjinManager>.CallStatic(METHOD_LOG_EVENT, eventName, value);
        }

        public static void LogPurchaseAndroid(string productId, string currencyCode, int quantity, string price, string purchaseData, string signature)
        {
            LLAndroidJavaSingletone<LLTenjinManager>.CallStatic(METHOD_LOG_PURCHASE, productId, currencyCode, quantity, price, purchaseData, signature);
        }
    }
}
