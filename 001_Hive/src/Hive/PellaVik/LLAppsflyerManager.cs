/*
 * Forwards AppsFlyer init, events and purchases to the plugin's Java class. Run stores the enabled
 * flag and initializes with the dev key and debug flag only when enabled. Event logging then
 * returns early while disabled. Simple events become rich events with a single af_param_1
 * parameter. Rich events are turned into a count and parallel key and value arrays before the Java
 * call.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace Hive.PellaVik
{
    public sealed class LLAppsflyerManager
    {
        #region members and fields

        const string METHOD_INIT = "LLInit";
        const string METHOD_LOG_RICH_EVENT = "LLLogRichEvent";
        const string METHOD_LOG_PURCHASE = "LLLogPurchase";
        const string METHOD_GET_USER_ID = "LLGetUserID";

        #endregion

        #region properties

        public static bool Enabled { get; private set; }

        #endregion

        #region internal API

        internal static void Run(LLAppsflyerSettings settings)
        {
            Enabled = settings.Enabled;

            if (!Enabled)
            {
                return;
            }
            LLAndroidJavaSingletone<LLAppsflyerManager>.CallStatic(METHOD_INIT, settings.DevKey, settings.EnableDebug);
        }

        #endregion

        #region public functions

        /// <summary>
        /// Calls Java whether or not Run enabled the manager, so payload builders get the native
        /// UID directly.
        /// </summary>
        public static string LLAppsFlyerGetAppsFlyerUID()
        {
            return LLAndroidJavaSingletone<LLAppsflyerManager>.CallStatic<string>(METHOD_GET_USER_ID);
        }

        /// <summary>
        /// A null value becomes an empty string, so LogEvent("x") sends af_param_1 with an empty
        /// value.
        /// </summary>
        public static void LogEvent(string eventName, string value = null)
        {
            if (!Enabled)
            {
                return;
            }

            if (value == null)
            {
                value = String.Empty;
            }

            LogRichEvent(eventName, new Dictionary<string, string> {{"af_param_1", value}});
        }

        public static void LogRichEvent(string eventName, Dictionary<string, string> parameters = null)
        {
            if (!Enabled)
            {
                return;
            }

            // Example: three entries give count 3 and two 3-element arrays whose positions line
            // up, because a Dictionary lists Keys and Values in the same order. Null parameters
            // send count 0 with null arrays.
            var count = 0;
            string[] keys = null;
            string[] values = null;
            if (parameters != null)
            {
                count = parameters.Count;
                keys = new string[count];
                parameters.Keys.CopyTo(keys, 0);
                values = new string[count];
                parameters.Values.CopyTo(values, 0);
            }

            LLAndroidJavaSingletone<LLAppsflyerManager>.CallStatic(METHOD_LOG_RICH_EVENT, eventName, count, keys, values);
        }

        public static void LogPurchase(string productName, string currencyCode, string price, string transactionId)
        {
            if (!Enabled)
            {
                return;
            }
        }
        
        /// <summary>
        /// The argument order must match the Java method: public key, signature, purchase JSON,
        /// currency, price.
        /// </summary>
        public static void LogPurchaseAndroid(
            string publicKey, 
            string signature, 
            string purchaseDataJSON, 
            string currencyCode, 
            string price
        )
        {
            LLAndroidJavaSingletone<LLAppsflyerManager>.CallStatic(
                METHOD_LOG_PURCHASE, 
                publicKey, 
                signature, 
                purchaseDataJSON, 
                currencyCode, 
                price
            );
        }

        #endregion
    }

}
