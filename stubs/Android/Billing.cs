/*
 * Stands in for the Google Play billing Java plug-in (org.hive.billing.Billing). The store answers
 * unpaid: a purchase is cancelled unless Charge says the buyer paid, and Charge says no unless a
 * test replaces it. What was paid for is kept in the device's data folder, so a restore finds only
 * that. Result codes are those of Hive.InAppPurchases.InAppResultCodes (Ok 1, Cancelled 2).
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace org.hive.billing
{
    public static class Billing
    {
        private const int OK = 1;
        private const int CANCELLED = 2;

        public static Func<string, bool> Charge = productId => false;

        private static string PurchasesPath
        {
            get { return Path.Combine(Application.persistentDataPath, "billing_purchases.txt"); }
        }

        public static void purchase(string productId, string type, string payload, AndroidJavaProxy listener)
        {
            if (!Charge(productId))
            {
                listener.Invoke("onPurchaseFinished", new object[] { CANCELLED, productId, 0L, null, null });
                return;
            }
            var time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            File.AppendAllText(PurchasesPath, productId + "\t" + time + "\n");
            var receipt = string.Format("{{\"productId\":\"{0}\",\"purchaseTime\":{1},\"developerPayload\":\"{2}\"}}",
                productId, time, (payload ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\""));
            listener.Invoke("onPurchaseFinished", new object[] { OK, productId, time, receipt, string.Empty });
        }

        public static void queryPurchases(AndroidJavaProxy listener)
        {
            var ids = new List<string>();
            var times = new List<long>();
            if (File.Exists(PurchasesPath))
            {
                foreach (var line in File.ReadAllLines(PurchasesPath))
                {
                    var parts = line.Split('\t');
                    ids.Add(parts[0]);
                    times.Add(long.Parse(parts[1]));
                }
            }
            listener.Invoke("onPurchasesQueried", new object[] { OK, ids.ToArray(), times.ToArray() });
        }
    }
}
