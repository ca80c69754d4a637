/*
 * Reaches the store's Java billing class. When the app launches (after every plugin has run) it
 * asks the store which products are owned and marks the subscriptions active or lapsed; a
 * purchase or a restore does the same for what the store answers. Each purchase result goes to
 * the billing join points, and SubscriptionsChanged is raised with the active subscriptions
 * whenever the store has answered.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.Hive.InAppPurchases.Scripts.Aop.JoinPoints;
using Hive.AopParadigm;
using Hive.InAppPurchases.Aop.JoinPoints;
using UnityEngine;

namespace Hive.InAppPurchases
{
    public static class InAppPurchases
    {
        private const string BILLING_CLASS = "org.hive.billing.Billing";

        /// <summary>
        /// Both fields are set only in Run, so PurchaseProduct and RestorePurchases need Run to
        /// have been called first.
        /// </summary>
        private static AndroidJavaClass _billing;
        private static InAppProductsCollection _products;

        public static event Action<InAppProduct[]> SubscriptionsChanged;

        internal static void Run(InAppPurchasesExtension settings)
        {
            _products = settings.Products;
            _billing = new AndroidJavaClass(BILLING_CLASS);
            // The query is subscribed to Launch rather than started here, so it runs when the
            // foundation raises that event.
            HiveFoundation.Instance.Launch += QueryPurchases;
        }

        private static void QueryPurchases()
        {
            // Only an Ok answer updates the products; any other result code is dropped without a
            // handler or an event.
            _billing.CallStatic("queryPurchases", new BillingListener((code, ids, times, receipt, signature) =>
            {
                if (code == InAppResultCodes.Ok)
                {
                    UpdatePurchases(ids, times);
                }
            }));
        }

        public static void PurchaseProduct(InAppProduct product, string payload, InAppEventHandler handler)
        {
            // Auto-renewable subscriptions are sent to the store as "subs"; every other product
            // type is sent as "inapp".
            var type = product.ProductType == InAppProductType.AutoRenewableSubscription ? "subs" : "inapp";
            _billing.CallStatic("purchase", product.Identifier, type, payload, new BillingListener((code, ids, times, receipt, signature) =>
            {
                // Products holds the purchased product only on Ok and is empty otherwise; receipt
                // and signature are passed on as the store gave them.
                var args = new InAppEventArgs(code, code == InAppResultCodes.Ok ? new[] { product } : new InAppProduct[0], receipt, signature);
                if (args.Succeeded)
                {
                    // onPurchaseFinished wraps its single time into a one-element array, so
                    // times[0] is this purchase's time.
                    product.SetPurchased(true, FromJavaTime(times[0]));
                }
                // Both billing join points receive every result, failed ones included;
                // SubscriptionsChanged follows only on success, and the caller's handler runs
                // last.
                OnBillingProductPurchaseJPA.OnBillingProductPurchase(AOP.AdviceBilling, args);
                OnBillingProductReasonablePurchaseJPA.OnBillingProductReasonablePurchase(AOP.AdviceBilling, args, payload);
                if (args.Succeeded)
                {
                    RaiseSubscriptionsChanged();
                }
                if (handler != null)
                {
                    handler(product, args);
                }
            }));
        }

        public static void RestorePurchases(InAppEventHandler handler)
        {
            _billing.CallStatic("queryPurchases", new BillingListener((code, ids, times, receipt, signature) =>
            {
                // The handler receives a null product and an empty array unless the store answered
                // Ok.
                var restored = new InAppProduct[0];
                if (code == InAppResultCodes.Ok)
                {
                    restored = UpdatePurchases(ids, times);
                }
                if (handler != null)
                {
                    handler(null, new InAppEventArgs(code, restored, null, null));
                }
            }));
        }

        /// <summary>
        /// Every known product is updated, not just the owned ones; with ids ["a","c"] and times
        /// [t1,t2], product "c" is found at index 1 and gets t2, while a product "b" is marked not
        /// purchased with default(DateTime).
        /// </summary>
        private static InAppProduct[] UpdatePurchases(string[] ids, long[] times)
        {
            var owned = new List<InAppProduct>();
            foreach (var product in _products)
            {
                var index = Array.IndexOf(ids, product.Identifier);
                product.SetPurchased(index >= 0, index >= 0 ? FromJavaTime(times[index]) : default(DateTime));
                if (index >= 0)
                {
                    owned.Add(product);
                }
            }
            RaiseSubscriptionsChanged();
            return owned.ToArray();
        }

        /// <summary>
        /// Only LLInAppProduct instances can count as active; other products are skipped, and the
        /// event is raised even when the list is empty.
        /// </summary>
        private static void RaiseSubscriptionsChanged()
        {
            var active = new List<InAppProduct>();
            foreach (var product in _products)
            {
                var item = product as LLInAppProduct;
                if (item != null && item.SubscriptionActive)
                {
                    active.Add(product);
                }
            }
            if (SubscriptionsChanged != null)
            {
                SubscriptionsChanged(active.ToArray());
            }
        }

        /// <summary>
        /// The store gives milliseconds since the Unix epoch; 1500 becomes the epoch plus 1.5
        /// seconds, returned with Kind Utc.
        /// </summary>
        private static DateTime FromJavaTime(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;
        }

        /// <summary>
        /// Java calls the proxy's methods by name through the BillingListener interface, so both
        /// method names and parameter lists must match that interface.
        /// </summary>
        private class BillingListener : AndroidJavaProxy
        {
            private readonly Action<InAppResultCodes, string[], long[], string, string> _callback;

            public BillingListener(Action<InAppResultCodes, string[], long[], string, string> callback)
                : base("org.hive.billing.BillingListener")
            {
                _callback = callback;
            }

            /// <summary>
            /// A single purchase is wrapped into one-element arrays so purchases and queries share
            /// one callback shape.
            /// </summary>
            void onPurchaseFinished(int resultCode, string productId, long purchaseTime, string receipt, string signature)
            {
                _callback((InAppResultCodes)resultCode, new[] { productId }, new[] { purchaseTime }, receipt, signature);
            }

            void onPurchasesQueried(int resultCode, string[] productIds, long[] purchaseTimes)
            {
                // A query carries no receipt or signature, so both reach the callback as null.
                _callback((InAppResultCodes)resultCode, productIds, purchaseTimes, null, null);
            }
        }
    }
} // namespace Hive.InAppPurchases
