/*
 * Declares the three auto-renewable subscription products, registers them in All and reports
 * subscription state. The static constructor builds each product id from the app's bundle id
 * before any member is first used, so AppProfile.Instance must be ready by then.
 * SubscriptionActive is true when any of the three is active.
 */
using Hive.Application;
using Hive.InAppPurchases;
using Hive.PellaVik;

namespace PolyArtbook
{
    public static class InAppProducts
    {
        public static readonly LLInAppProduct WeeklyTrialSubscription;
        public static readonly LLInAppProduct MonthlySubscription;
        public static readonly LLInAppProduct YearlySubscription;

        public static readonly InAppProductsCollection All;

        private static string GetProductId(string productAlias)
        {
            // For bundle id a.b and alias diamondmonthly this gives a.b.iap.diamondmonthly.
            return string.Format("{0}.iap.{1}", AppProfile.Instance.BundleId, productAlias);
        }

        static InAppProducts()
        {
            WeeklyTrialSubscription = new LLInAppProduct("Weekly Trial Subscription", 8, GetProductId("diamondweekly"), InAppProductType.AutoRenewableSubscription);
            MonthlySubscription = new LLInAppProduct("Monthly Subscription", 20, GetProductId("diamondmonthly"), InAppProductType.AutoRenewableSubscription);
            YearlySubscription = new LLInAppProduct("Yearly Subscription", 60, GetProductId("diamondyearly"), InAppProductType.AutoRenewableSubscription);

            All = new InAppProductsCollection();
            All.Add(WeeklyTrialSubscription);
            All.Add(MonthlySubscription);
            All.Add(YearlySubscription);
        }

        public static bool SubscriptionActive
        {
            get
            {
                return WeeklyTrialSubscription.SubscriptionActive || MonthlySubscription.SubscriptionActive ||
                       YearlySubscription.SubscriptionActive;
            }
        }

        public static bool TrialSubscriptionAvailable
        {
            // Only the weekly product is checked. Any recorded purchase date, even for an expired
            // subscription, ends trial availability.
            get { return !WeeklyTrialSubscription.SubscriptionPurchasingDate.HasValue; }
        }
    }
}
