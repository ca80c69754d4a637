/*
 * Store product with its USD price. A subscription keeps whether it is active and the date it was
 * bought in PlayerPrefs, so both outlive the launch; a lapsed subscription keeps its date.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Hive.InAppPurchases
{
    public class LLInAppProduct : InAppProduct
    {
        /// <summary>
        /// Keys are this prefix, the product Identifier and a suffix; Identifier "pro" uses
        /// "LL_Subscription_pro_Active" and "LL_Subscription_pro_Date".
        /// </summary>
        private const string PREFS_KEY = "LL_Subscription_";

        public LLInAppProduct(string title, float priceUsd, string identifier, InAppProductType productType)
            : base(identifier, productType)
        {
            PriceInUSD = priceUsd;
        }

        public float PriceInUSD { get; private set; }

        public bool SubscriptionActive
        {
            // Active only when the stored text equals bool.TrueString exactly; a missing key or an
            // empty string reads as false.
            get { return PlayerPrefs.GetString(PREFS_KEY + Identifier + "_Active", string.Empty) == bool.TrueString; }
        }

        public DateTime? SubscriptionPurchasingDate
        {
            get
            {
                // An empty or missing date yields null; otherwise the stored ticks are parsed with
                // the invariant culture and given Kind Utc.
                var ticks = PlayerPrefs.GetString(PREFS_KEY + Identifier + "_Date", string.Empty);
                if (string.IsNullOrEmpty(ticks))
                {
                    return null;
                }
                return new DateTime(long.Parse(ticks, CultureInfo.InvariantCulture), DateTimeKind.Utc);
            }
        }

        public override void Reset()
        {
            // Clearing both keys to empty makes SubscriptionActive false and
            // SubscriptionPurchasingDate null.
            PlayerPrefs.SetString(PREFS_KEY + Identifier + "_Active", string.Empty);
            PlayerPrefs.SetString(PREFS_KEY + Identifier + "_Date", string.Empty);
            PlayerPrefs.Save();
        }

        internal override void SetPurchased(bool purchased, DateTime purchaseDate)
        {
            // Non-subscription products keep no state here, so purchases of them leave PlayerPrefs
            // untouched.
            if (ProductType != InAppProductType.AutoRenewableSubscription)
            {
                return;
            }
            PlayerPrefs.SetString(PREFS_KEY + Identifier + "_Active", purchased ? bool.TrueString : string.Empty);
            // The date is written only when purchased, so a lapsed subscription keeps its last
            // purchase date.
            if (purchased)
            {
                PlayerPrefs.SetString(PREFS_KEY + Identifier + "_Date", purchaseDate.Ticks.ToString(CultureInfo.InvariantCulture));
            }
            PlayerPrefs.Save();
        }
    }
}
