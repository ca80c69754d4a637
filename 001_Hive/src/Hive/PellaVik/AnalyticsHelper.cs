/*
 * Turns game happenings into analytics events sent to Unity Analytics, Facebook, AppsFlyer and the
 * LLTapjoyManager and LLTenjinManager wrappers through one flag-driven sender. Counters for ad
 * shows, banner loads, sessions and matches live on the shared Data object. Each handler
 * increments its counter first and then sends a numbered milestone event when the new value is in
 * one of the fixed cut lists. Purchases are routed by product type: one-off Android purchases are
 * reported with a USD price, receipt and signature. A coroutine posts subscription details as JSON
 * after making sure a country code is cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Facebook.Unity;
using Hive.Async;
using Hive.GeoLocations;
using Hive.InAppPurchases;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;

namespace Hive.PellaVik
{
    public static class AnalyticsHelper
    {
        public const string TRANSACTION_CURRENCY = "USD";

        /// <summary>
        /// Milestones for AppLovin shows. The counter is incremented before the compare, so the
        /// 10th, 20th and 30th show each send applovin_show_N on the call that reaches that value.
        /// </summary>
        private static readonly int[] AppLovinShowPointCuts = new[] {10, 20, 30};
        private static readonly int[] IronSourceShowPointCuts = new[] {10, 20, 30};

        /// <summary>
        /// Banner load counts that trigger admob_load_N events.
        /// </summary>
        private static readonly int[] AdMobBannerLoadPointCuts = new[] {20, 35, 50};
        /// <summary>
        /// Session counts that trigger session_count_N from OnAppLaunch.
        /// </summary>
        private static readonly int[] SessionPointCuts = new[] { 3, 10, 15, 20, 30 };

        /// <summary>
        /// Completed-match counts that trigger matches_count_N.
        /// </summary>
        private static readonly int[] MatchesPointCuts = new[] { 1, 3, 7, 15, 30, 60 };

        /// <summary>
        /// Counter store shared by every milestone handler. While it is null, counting and
        /// milestone events are skipped, but the plain events are still sent.
        /// </summary>
        internal static IAnalyticsHelperData Data { get; set; }

        /// <summary>
        /// Each service flag is tested with a bitwise AND, so a mask such as AppsFlyer | Tenjin
        /// sends the same name to exactly those two. Facebook is also skipped until FB is
        /// initialized, and the default All reaches every service.
        /// </summary>
        private static void SendEvent(string eventName, AnalyticsServices services = AnalyticsServices.All)
        {
            if ((services & AnalyticsServices.UnityAnalytics) != AnalyticsServices.None)
            {
                Analytics.CustomEvent(eventName);
            }
            if ((services & AnalyticsServices.Facebook) != AnalyticsServices.None && FB.IsInitialized)
            {
                FB.LogAppEvent(eventName);
            }
            if ((services & AnalyticsServices.AppsFlyer) != AnalyticsServices.None)
            {
                LLAppsflyerManager.LogEvent(eventName);
            }
            if ((services & AnalyticsServices.Tapjoy) != AnalyticsServices.None)
            {
                LLTapjoyManager.LogEvent(eventName);
            }
            if ((services & AnalyticsServices.Tenjin) != AnalyticsServices.None)
            {
                LLTenjinManager.LogEvent(eventName, string.Empty);
            }
        }

        public static void OnRewardedVideoRequested()
        {
            SendEvent("video_request", AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
        }

        public static void OnRewardedVideoClosed()
        {
        }

        public static void OnInterstitialRequested()
        {
            SendEvent("interstitial_request", AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
        }

        public static void OnInterstitialShow()
        {
        }

        public static void OnAppLovinInterstitialShow()
        {
            // Sends the interstitial-specific event, then takes the shared AppLovin path, so
            // interstitials and rewarded videos advance one common counter.
            SendEvent("applovin_interstitial_show", AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
            OnAppLovinShow();
        }

        public static void OnAppLovinRewardedVideoShow()
        {
            SendEvent("applovin_video_show", AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
            OnAppLovinShow();
        }

        /// <summary>
        /// Example: with AppLovinShowCount at 9, the increment stores 10, which is in the cut list,
        /// so applovin_show_10 goes to AppsFlyer and Tenjin. At 11 only af_applovin_show is sent.
        /// </summary>
        private static void OnAppLovinShow()
        {
            SendEvent("af_applovin_show", AnalyticsServices.AppsFlyer);
            if (Data != null)
            {
                var showCount = ++Data.AppLovinShowCount;
                if (AppLovinShowPointCuts.Contains(showCount))
                {
                    SendEvent(string.Format("applovin_show_{0}", showCount), AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin);

                }
            }
        }

        public static void OnIronSourceInterstitialShow()
        {
            SendEvent("ironsource_interstitial_show", AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
            OnIronSourceShow();
        }

        public static void OnIronSourceRewardedVideoShow()
        {
            SendEvent("ironsource_video_show", AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin | AnalyticsServices.UnityAnalytics);
            OnIronSourceShow();
        }

        /// <summary>
        /// Banners advance the same IronSource counter as interstitials and videos, but their own
        /// event goes only to AppsFlyer.
        /// </summary>
        public static void OnIronSourceBannerShow()
        {
            SendEvent("ironsource_banner_show", AnalyticsServices.AppsFlyer);
            OnIronSourceShow();
        }

        private static void OnIronSourceShow()
        {
            SendEvent("af_ironsource_show", AnalyticsServices.AppsFlyer);
            if (Data != null)
            {
                var showCount = ++Data.IronSourceShowCount;
                if (IronSourceShowPointCuts.Contains(showCount))
                {
                    SendEvent(string.Format("ironsource_show_{0}", showCount), AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin);
                }
            }
        }

        /// <summary>
        /// A negative revenue, the default -1, skips the revenue event, while zero or more logs
        /// af_admob_load with USD, the revenue text and quantity 1. The load counter advances on
        /// every call either way.
        /// </summary>
        public static void OnAdMobBannerChanged(float revenue = -1)
        {
            if (revenue >= 0)
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("af_currency", TRANSACTION_CURRENCY);
                parameters.Add("af_revenue", revenue.ToString(CultureInfo.InvariantCulture));
                parameters.Add("af_quantity", "1");
                
                LLAppsflyerManager.LogRichEvent("af_admob_load", parameters);
            }
            
            if (Data != null)
            {
                var loadCount = ++Data.AdMobBannerLoadCount;
                if (AdMobBannerLoadPointCuts.Contains(loadCount))
                {
                    SendEvent(string.Format("admob_load_{0}", loadCount), AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin);
                }
            }
        }

        /// <summary>
        /// Builds a two-field JSON object by string formatting, with the AppsFlyer UID and the
        /// advertising identifier inserted as they are.
        /// </summary>
        public static string CreatePayload()
        {
            var builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("\"appsflyer_id\":\"{0}\",", LLAppsflyerManager.LLAppsFlyerGetAppsFlyerUID());
            builder.AppendFormat("\"advertising_id\":\"{0}\"", HiveFoundation.Instance.AdvertisingIdentifier);
            builder.Append("}");
            return builder.ToString();
        }

        /// <summary>
        /// Auto-renewable subscriptions take the subscription path, and every other product type is
        /// reported as a one-off purchase.
        /// </summary>
        public static void OnPurchase(LLInAppProduct product, InAppEventArgs purchaseData)
        {
            if (product.ProductType == InAppProductType.AutoRenewableSubscription)
            {
                OnPurchaseSubscription(product, purchaseData);
            }
            else
            {
                OnPurchaseProduct(product, purchaseData);
            }
        }

        /// <summary>
        /// The price comes from PriceInUSD and the currency is always USD. A null purchaseData
        /// gives an empty receipt and signature instead of failing. The Tenjin wrapper also gets
        /// the product identifier and quantity 1.
        /// </summary>
        private static void OnPurchaseProduct(LLInAppProduct product, InAppEventArgs purchaseData)
        {
            var price = product.PriceInUSD.ToString(CultureInfo.InvariantCulture);
            var currencyCode = TRANSACTION_CURRENCY;
            var receiptData = purchaseData != null ? purchaseData.Receipt : string.Empty;
            var signatureData = purchaseData != null ? purchaseData.Signature : string.Empty;
            var publicKey = AppProfile.GooglePlay.ApplicationPublicKey;
            LLAppsflyerManager.LogPurchaseAndroid(publicKey, signatureData, receiptData, currencyCode, price);
            LLTenjinManager.LogPurchaseAndroid(product.Identifier, currencyCode, 1, price, receiptData, signatureData);
        }

        private static void OnPurchaseSubscription(LLInAppProduct product, InAppEventArgs purchaseData)
        {
            var sendSubscription = AppProfile.Instance.PellaVik.SendSubscriptionsToVeltano;
            if (sendSubscription)
            {
            }
        }

        /// <summary>
        /// Resolves the country code first: when the cached value is null or empty, it waits for a
        /// refresh and reads the cache again, which can still be empty. It then posts the IDs,
        /// transaction, country, price, currency and product as JSON. It logs an error unless the
        /// request finished with status 200.
        /// </summary>
        private static IEnumerator OnPurchaseIosSubscriptionCoroutine(string productId, string currencyCode, string price, string transactionId)
        {
            var advertisingIdentifier = HiveFoundation.Instance.AdvertisingIdentifier;
            var countryCode = GeoLocation.Instance.CachedCountryCode;
            if (string.IsNullOrEmpty(countryCode))
            {
                yield return HiveFoundation.Instance.WaitOperations(GeoLocation.Instance.RefreshCountryCode(false));
                countryCode = GeoLocation.Instance.CachedCountryCode;
            }
            
            var body = new StringBuilder();
            body.Append("{");
            body.AppendFormat("\"appsFlyerId\":\"{0}\",", LLAppsflyerManager.LLAppsFlyerGetAppsFlyerUID());
            body.AppendFormat("\"idfa\":\"{0}\",", advertisingIdentifier);
            body.AppendFormat("\"transactionId\":\"{0}\",", transactionId);
            body.AppendFormat("\"countryCode\":\"{0}\",", countryCode);
            body.AppendFormat("\"priceValue\":\"{0}\",", price);
            body.AppendFormat("\"currency\":\"{0}\",", currencyCode);
            body.AppendFormat("\"productId\":\"{0}\"", productId);
            body.Append("}");
            using (var request = new UnityWebRequest("https://subscriptions.example/stable/ios-client-data", UnityWebRequest.kHttpVerbPOST))
            {
                request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body.ToString()));
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();
 
                if (!request.isDone || request.responseCode != 200)
                {
                    Debug.LogErrorFormat("Failed to send subscription event: {0}", request.error);
                }
            }
        }

        /// <summary>
        /// Counts one session per call and sends session_count_N on the 3rd, 10th, 15th, 20th and
        /// 30th. Exceptions from that send are caught and dropped, so launch goes on with the count
        /// already incremented.
        /// </summary>
        internal static void OnAppLaunch()
        {
            if (Data != null)
            {
                var sessionCount = ++Data.AppSessionsCount;
                if (SessionPointCuts.Contains(sessionCount))
                {
                    try
                    {
                        SendEvent(string.Format("session_count_{0}", sessionCount), AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The first completed match already triggers matches_count_1, and later milestones follow
        /// at 3, 7, 15, 30 and 60.
        /// </summary>
        public static void OnMatchCompleted()
        {
            if (Data != null)
            {
                var matchesCount = ++Data.MatchesCompletedCount;
                if (MatchesPointCuts.Contains(matchesCount))
                {
                    SendEvent(string.Format("matches_count_{0}", matchesCount), AnalyticsServices.AppsFlyer | AnalyticsServices.Tenjin);

                }
            }
        }
    }
}
