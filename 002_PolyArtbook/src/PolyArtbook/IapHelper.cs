/*
 * Wraps the restore and purchase flows of the in-app purchase service with UI and ad handling.
 * Each call suppresses cross-promo ads, shows a waiting screen and starts the store request. Its
 * completion handler lifts the suppression and disables ads on success. Restore maps the outcome
 * to one of three results and shows a localized alert before the caller's callback runs. Purchase
 * hides the screen and records analytics on success, or alerts on failure.
 */
using System;
using Hive.InAppPurchases;
using Hive.PellaVik;
using SmartLocalization;

namespace PolyArtbook
{
    public static class IapHelper
    {
        public static void RestorePurchases(Action<RestorePurchasesResult> callback = null)
        {
            // Kept in a local so the completion handler can end the suppression by setting
            // SuppressManually to false.
            var cps = new ManualCrossPromoSuppressionStrategy(true);
            AdvertisingManager.Instance.SuppressCrossPromo(cps);

            WaitingScreen.Show();

            InAppPurchases.RestorePurchases((sender_, args_) =>
            {
                cps.SuppressManually = false;

                RestorePurchasesResult result = RestorePurchasesResult.Failed;
                if (args_.Succeeded)
                {
                    // A successful restore with an empty product list is NothingToRestore. Any
                    // failure stays Failed.
                    result = args_.Products.Length > 0
                        ? RestorePurchasesResult.Restored
                        : RestorePurchasesResult.NothingToRestore;

                    // Ads are disabled on every successful restore, including one that found
                    // nothing.
                    AdsHelper.DisableAds();
                }

                String message = null;

                switch (result)
                {
                    case RestorePurchasesResult.NothingToRestore:
                        message = LanguageManager.Instance.GetTextValue("Store.NothingToRestore");
                        break;
                    case RestorePurchasesResult.Restored:
                        message = LanguageManager.Instance.GetTextValue("Store.PurchasesRestored");
                        break;
                    case RestorePurchasesResult.Failed:
                        message = LanguageManager.Instance.GetTextValue("Store.PurchasesNotRestored");
                        break;
                }

                // The caller's callback is handed to the alert as its completion action rather
                // than called directly.
                WaitingScreen.AlertAndHide(message, () =>
                {
                    if (callback != null)
                        callback(result);
                });
            });
        }

        public static void PurchaseProduct(InAppProduct product, Action<bool> callback)
        {
            ManualCrossPromoSuppressionStrategy cps = new ManualCrossPromoSuppressionStrategy(true);
            AdvertisingManager.Instance.SuppressCrossPromo(cps);

            WaitingScreen.Show();

           InAppPurchases.PurchaseProduct(product, GetPayload(),(sender, args) =>
                {
                    cps.SuppressManually = false;

                    if (args.Succeeded)
                    {
                        WaitingScreen.Hide();
                        AdsHelper.DisableAds();
                        // The as cast gives null for a product that is not an LLInAppProduct.
                        AnalyticsHelper.OnPurchase(product as LLInAppProduct, args);
                    }
                    else
                    {
                        WaitingScreen.AlertAndHide(Messages.CannotConectToStrore, null);
                    }

                    // Called on both outcomes and not tied to the alert, unlike in
                    // RestorePurchases.
                    if (callback != null)
                        callback(args.Succeeded);
                }
            );
        }

        private static string GetPayload()
        {
            return AnalyticsHelper.CreatePayload();
        }

        public enum RestorePurchasesResult
        {
            NothingToRestore,
            Restored,
            Failed
        }

        public static class Messages
        {
            public static String CannotConectToStrore
            {
                // The localized text is a format string whose first placeholder receives the store
                // name.
                get { return String.Format(LanguageManager.Instance.GetTextValue("Store.CannotConnect"), "Google Play Store"); }
            }
        }

    }
}
