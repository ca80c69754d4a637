/*
 * Exercises the game's money paths under the simulated engine: purchases and restores, premium
 * status and the ad flows that depend on it. Billing.Charge decides whether the store pays.
 * Premium status is kept in the Player storage file and in PlayerPrefs. The banner, interstitial,
 * rewarded video and cross-promo flows are checked through the Calls and Events lists the ad and
 * analytics managers record. Most tests start from EngineHost.Reset and then Launch, which wipes
 * static listeners and recorded calls, registers the dialogs the purchase flow opens and starts
 * the app. Time then advances through RunSeconds, RunFrames or PauseFor before the recorded state
 * is asserted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Plugins.Hive.InAppPurchases.Scripts.Aop.JoinPoints;
using Hive;
using Hive.AopParadigm;
using Hive.InAppPurchases;
using Hive.InAppPurchases.Aop.JoinPoints;
using Hive.IO.StorageFiles;
using Hive.PellaVik;
using PolyArtbook;
using PolyArtbook.Serialization;
using UnityEngine;
using Xunit;
using Billing = org.hive.billing.Billing;
using Button = PolyArtbook.Button;
using IronSource = com.lllibset.LLIronSourceManager.LLIronSourceManager;
using Admob = com.lllibset.LLAdmobManager.LLAdmobManager;
using Tapdaq = com.lllibset.LLTapdaqManager.LLTapdaqManager;
using Tenjin = com.lllibset.LLTenjinManager.LLTenjinManager;
using AppsFlyer = com.lllibset.LLAppsflyerManager.LLAppsflyerManager;
using SceneManager = Hive.SceneManager;

public class MoneyTests
{
    // A fresh app run: static listeners left by earlier runs in this process are dropped (a device
    // starts a new process), the Java stand-ins forget their records, and the store is unpaid.
    internal static void Launch()
    {
        // Only static fields whose type derives from Delegate are nulled, so static events and
        // callback fields on these types are emptied and other statics keep their values. Without
        // this, a handler added by an earlier test, such as the SubscriptionsChanged one below,
        // would still run in later tests.
        foreach (var type in new[] { typeof(AdvertisingManager), typeof(LLIronSourceManager), typeof(LLAdmobManager), typeof(LLTapdaqManager),
                                     typeof(LLCrossPromoManager), typeof(LLAppLovinManager), typeof(InAppPurchases) })
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    field.SetValue(null, null);
        // This flag is a bool, not a delegate, so the loop above leaves it alone; it is set back
        // to false by hand.
        typeof(AdvertisingManager).GetField("_bannerVisibilityLastValue", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        // The store starts unpaid, so any charge fails until a test swaps in a Charge that returns
        // true.
        Billing.Charge = id => false;
        // No interstitial is loaded at start, so the interstitial test sees a "request
        // interstitial" call before the show.
        IronSource.InterstitialLoaded = false;
        IronSource.Calls.Clear();
        Admob.Calls.Clear();
        Tapdaq.Calls.Clear();
        Tenjin.Events.Clear();
        AppsFlyer.Events.Clear();
        UnityEngine.Analytics.Analytics.Events.Clear();
        Scenes.Plain("SubscribeDialog");
        // WaitingScreen and MessageDialog are built in code with their serialized fields set,
        // because the purchase and restore flows open them. The OK and Cancel button centres are
        // 400 units apart, so a tap at one centre hits only that button's 100x100 collider.
        EngineHost.Scenes["WaitingScreen"] = () =>
        {
            var screen = Scenes.Root<WaitingScreen>("WaitingScreen");
            Scenes.Set(screen, "_content", Scenes.Child<RectTransform>(screen, "Content"));
        };
        EngineHost.Scenes["MessageDialog"] = () =>
        {
            var dialog = Scenes.Root<MessageDialog>("MessageDialog");
            var content = Scenes.Child<RectTransform>(dialog, "Content");
            Scenes.Set(dialog, "_content", content);
            foreach (var name in new[] { "_message", "_okButtonLabel", "_cancelButtonLabel" })
                Scenes.Set(dialog, name, Scenes.Child<TextLabel>(content, name));
            Scenes.Set(dialog, "_okButton", Scenes.Button<Button>(content, "_okButton", new Vector3(-200, -300, 0)));
            Scenes.Set(dialog, "_cancelButton", Scenes.Button<Button>(content, "_cancelButton", new Vector3(200, -300, 0)));
        };
        // App.Launch runs three frames after adding AppDelegate, so startup work from those frames
        // is done when this returns.
        App.Launch();
    }

    /// <summary>
    /// Reads the root of the loaded MessageDialog scene; the paid-purchase test expects null when
    /// no dialog was opened.
    /// </summary>
    private static MessageDialog Alert()
    {
        return Scenes.RootOf<MessageDialog>("MessageDialog");
    }

    /// <summary>
    /// Assertions compare against the localized text for a key in the current language, not against
    /// a fixed string.
    /// </summary>
    private static string Text(string key)
    {
        return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
    }

    /// <summary>
    /// Simulates time in the background: seconds pass while paused, then half a second runs after
    /// resume so resume handlers, like the cross-promo on resume, get frames to act before the
    /// caller asserts.
    /// </summary>
    private static void PauseFor(float seconds)
    {
        EngineHost.Pause(true);
        EngineHost.RunSeconds(seconds);
        EngineHost.Pause(false);
        EngineHost.RunSeconds(0.5f);
    }

    /// <summary>
    /// Charge returns true only during the PurchaseProduct call and false again afterwards. One
    /// second then runs so the purchase flow can finish before the caller asserts.
    /// </summary>
    private static void BuyPaid(InAppProduct product)
    {
        Billing.Charge = id => true;
        IapHelper.PurchaseProduct(product, null);
        Billing.Charge = id => false;
        EngineHost.RunSeconds(1);
    }

    [Fact]
    public void Purchase_UnpaidStore_EndsInCannotConnectAlert_AndNoPremium()
    {
        EngineHost.Reset();
        Launch();
        bool? result = null;

        // Charge still fails here, so the callback must get false and the CannotConectToStrore
        // alert must open.
        IapHelper.PurchaseProduct(InAppProducts.MonthlySubscription, r => result = r);
        EngineHost.RunSeconds(1);

        Assert.False(result);
        Assert.Equal(IapHelper.Messages.CannotConectToStrore, Scenes.Get<TextLabel>(Alert(), "_message").Text);
        Assert.False(StorageFileSingleton<Player>.Instance.PremiumAccount);
        // No premium was granted, so interstitials stay enabled.
        Assert.True(AdvertisingManager.Instance.EnableInterstitial);
    }

    [Fact]
    public void Restore_UnpaidStore_SaysNothingToRestore_AfterTheAlertIsDismissed()
    {
        EngineHost.Reset();
        Launch();
        IapHelper.RestorePurchasesResult? result = null;

        // The restore result arrives only after the player dismisses the alert: result is still
        // null while the NothingToRestore message is showing.
        IapHelper.RestorePurchases(r => result = r);
        EngineHost.RunSeconds(1);
        Assert.Equal(Text("Store.NothingToRestore"), Scenes.Get<TextLabel>(Alert(), "_message").Text);
        Assert.Null(result);

        // Tapping OK closes the alert, which delivers NothingToRestore to the callback one second
        // later.
        Scenes.Tap(Scenes.Get<Button>(Alert(), "_okButton"));
        EngineHost.RunSeconds(1);
        Assert.Equal(IapHelper.RestorePurchasesResult.NothingToRestore, result);
        Assert.False(StorageFileSingleton<Player>.Instance.PremiumAccount);
    }

    [Fact]
    public void Purchase_PaidStore_RaisesSubscriptionsChanged_MakesPremium_AndTurnsAdsOff()
    {
        EngineHost.Reset();
        Launch();
        InAppProduct[] changed = null;
        // The handler is added after Launch, because Launch nulls every static delegate on
        // InAppPurchases and would drop it.
        InAppPurchases.SubscriptionsChanged += p => changed = p;
        bool? result = null;

        Billing.Charge = id => true;
        IapHelper.PurchaseProduct(InAppProducts.WeeklyTrialSubscription, r => result = r);
        EngineHost.RunSeconds(1);

        Assert.True(result);
        // The event carries exactly the one product just bought.
        Assert.Equal(new InAppProduct[] { InAppProducts.WeeklyTrialSubscription }, changed);
        Assert.True(StorageFileSingleton<Player>.Instance.PremiumAccount);
        // Buying the weekly trial uses the trial up, so it is no longer offered.
        Assert.False(InAppProducts.TrialSubscriptionAvailable);
        var ads = AdvertisingManager.Instance;
        Assert.False(ads.EnableBanner || ads.EnableInterstitial || ads.EnableCrossPromo);
        // A successful purchase opens no dialog.
        Assert.Null(Alert());
    }

    [Fact]
    public void PaidSubscription_IsKeptAtNextLaunch_WhichStartsWithAdsOff()
    {
        EngineHost.Reset();
        Launch();
        BuyPaid(InAppProducts.YearlySubscription);
        var bought = InAppProducts.YearlySubscription.SubscriptionPurchasingDate;

        // Quit followed by Launch models a second run; the purchase date must come back unchanged
        // from what the first run stored.
        EngineHost.Quit();
        Launch();

        Assert.True(StorageFileSingleton<Player>.Instance.PremiumAccount);
        Assert.Equal(bought, InAppProducts.YearlySubscription.SubscriptionPurchasingDate);
        Assert.False(AdvertisingManager.Instance.EnableBanner);
        Assert.False(AdvertisingManager.Instance.EnableInterstitial);
    }

    [Fact]
    public void SubscriptionTheStoreKeeps_TurnsAdsOffAtLaunch_WhenThePrefsWereLost()
    {
        EngineHost.Reset();
        Launch();
        BuyPaid(InAppProducts.MonthlySubscription);
        // Only the persistent data path is carried over a full Reset. Premium reads false right
        // after the Reset, which shows the prefs were lost.
        var path = EngineHost.PersistentDataPath;
        EngineHost.Pause(true);
        EngineHost.Reset();
        EngineHost.PersistentDataPath = path;
        Assert.False(StorageFileSingleton<Player>.Instance.PremiumAccount);

        Launch();

        // BuyPaid already set Charge back to failing, so premium here cannot come from a new
        // charge at launch.
        Assert.True(StorageFileSingleton<Player>.Instance.PremiumAccount);
        Assert.False(AdvertisingManager.Instance.EnableBanner || AdvertisingManager.Instance.EnableInterstitial);
    }

    [Fact]
    public void LapsedSubscription_EndsPremiumAtLaunch_ButTrialStaysUsed()
    {
        EngineHost.Reset();
        var id = InAppProducts.WeeklyTrialSubscription.Identifier;
        // These prefs are what a past subscription leaves: an active flag and a purchase date
        // stored as DateTime ticks, under keys built from the product identifier. Premium reads
        // true from them before any launch.
        PlayerPrefs.SetString("LL_Subscription_" + id + "_Active", bool.TrueString);
        PlayerPrefs.SetString("LL_Subscription_" + id + "_Date", new DateTime(2026, 1, 1).Ticks.ToString());
        Assert.True(StorageFileSingleton<Player>.Instance.PremiumAccount);

        Launch();

        // Launch ends premium from these prefs, yet it keeps the recorded date and the trial stays
        // unavailable.
        Assert.False(StorageFileSingleton<Player>.Instance.PremiumAccount);
        Assert.False(InAppProducts.TrialSubscriptionAvailable);
        Assert.Equal(new DateTime(2026, 1, 1), InAppProducts.WeeklyTrialSubscription.SubscriptionPurchasingDate);
    }

    [Fact]
    public void RewardedVideo_IsWatched_AndReportedToItsCallback()
    {
        EngineHost.Reset();
        Launch();
        bool? watched = null;

        // While the video plays the game is paused and timeScale is 0; both return to normal once
        // the video finishes within the half second run below.
        AdsHelper.ShowRewaredVideo("Gallery", r => watched = r);
        Assert.True(GameManager.Instance.IsGamePaused);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.RunSeconds(0.5f);

        Assert.True(watched);
        Assert.False(GameManager.Instance.IsGamePaused);
        Assert.Equal(1f, Time.timeScale);
        // Exactly one call reaches the rewarded-video manager.
        Assert.Equal(new[] { "video" }, IronSource.Calls);
        Assert.Contains(AppsFlyer.Events, e => e.Name == "ironsource_video_show");
    }

    [Fact]
    public void Interstitial_LoadsWhenAskedFor_ThenShowsAndCallsBack()
    {
        EngineHost.Reset();
        Launch();
        bool? shown = null;
        var timeScales = new List<float>();
        // Records timeScale at the moment the show event fires, to check that the game is frozen
        // at 0 during the ad.
        LLIronSourceManager.OnIronSourceInterstitialShow += r => timeScales.Add(Time.timeScale);

        Assert.False(AdsHelper.HasInterstitial);
        // No interstitial is loaded, yet shown is true without any frames run. So ShowInterstitial
        // requests one, shows it and calls back before it returns, in that order.
        AdsHelper.ShowInterstitial("PaintIsCompleted", 0f, r => shown = r);

        Assert.True(shown);
        Assert.Equal(new[] { 0f }, timeScales);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "request interstitial", "interstitial" }, IronSource.Calls);
        // The interstitial counts as watched in full once.
        Assert.Equal(1, StatisticsManager.Instance.InterstitialFullWatched);
    }

    [Fact]
    public void Banner_ShowsAndHides_RaisingBannerVisibilityChanged_AndReportsTheServersRevenue()
    {
        EngineHost.Reset();
        var culture = CultureInfo.CurrentCulture;
        // A German culture uses a comma as the decimal separator. The expected "0.25" below
        // therefore shows that the revenue is read and reported the same way under any current
        // culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var revenueFile = Path.Combine(EngineHost.PersistentDataPath, "revenue.txt");
            File.WriteAllText(revenueFile, "0.25");
            // The revenue config URL is a file: URI, so the reply is the contents of the file
            // written above.
            AppProfile.Instance.PellaVik.AdvertisingManagerSettings.RevenueConfigUrl = new Uri(revenueFile).AbsoluteUri;
            Launch();
            var seen = new List<bool>();
            Action<bool> handler = seen.Add;
            AdsHelper.BannerVisibilityChanged += handler;

            AdsHelper.ShowBanner();
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { true }, seen);
            Assert.True(Admob.BannerVisible);
            Assert.Contains(AppsFlyer.Events, e => e.Name == "af_admob_load" && e.Values["af_revenue"] == "0.25");

            AdsHelper.HideBanner();
            // The handler is removed before the last check. seen already holds false, so
            // HideBanner raises the event at once, with no frames run.
            AdsHelper.BannerVisibilityChanged -= handler;
            Assert.Equal(new[] { true, false }, seen);
            Assert.False(Admob.BannerVisible);
        }
        finally
        {
            // The culture is restored so other tests in the process run under the original one.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void PremiumPlayer_GetsNoBannerAndNoInterstitial()
    {
        EngineHost.Reset();
        Launch();
        BuyPaid(InAppProducts.MonthlySubscription);
        Assert.False(AdsHelper.HasInterstitial);
        // Calls made during the purchase are cleared, so the assertions below see only what
        // ShowBanner and ShowInterstitial did.
        IronSource.Calls.Clear();
        Admob.Calls.Clear();
        bool? done = null;

        AdsHelper.ShowBanner();
        AdsHelper.ShowInterstitial("PaintIsCompleted", 0f, r => done = r);
        EngineHost.RunFrames(3);

        // For a premium player the interstitial callback still reports true, although no ad call
        // reaches the interstitial manager.
        Assert.True(done);
        Assert.Empty(IronSource.Calls);
        Assert.DoesNotContain("show banner", Admob.Calls);
        Assert.False(AdsHelper.BannerShown);
    }

    [Fact]
    public void FinishedPicture_ShowsBannerThenInterstitial_AndSendsItsAnalytics()
    {
        EngineHost.Reset();
        Launch();
        var player = StorageFileSingleton<Player>.Instance;
        // Both flags are set so that neither the tutorial nor the rating step interrupts the
        // play-through.
        player.TutorialIsShown = true;
        player.GameIsRated = true;
        Scenes.Plain("Gallery");
        Scenes.Gameplay();
        Scenes.Result();
        SceneManager.Instance.LoadScene(new Hive.SelfAnimatibleInTransition("Gallery"));
        EngineHost.RunFrames(3);
        // Switches from the loaded Gallery to a one-triangle artwork. The three seconds let the
        // switch finish and the gameplay's banner appear.
        Gameplay.Switch(Scenes.Loaded("Gallery"), new Gameplay.Data { ArtworkData = Scenes.Artwork("Art1", 1) });
        EngineHost.RunSeconds(3);
        var gameplay = Scenes.RootOf<Gameplay>("Gameplay");
        Assert.True(Admob.BannerVisible);
        Assert.False(AdsHelper.HasInterstitial);

        // Dropping the only piece on polygon 1's incenter completes the picture. That leads to the
        // Result screen, the interstitial and the completion analytics asserted below.
        App.DropAt(gameplay.Belt.Polygons[0], gameplay.Puzzle.GetWorldIncenter(1));
        EngineHost.RunSeconds(3);

        Assert.NotNull(Scenes.RootOf<ResultScreen>("Result"));
        Assert.Contains("interstitial", IronSource.Calls);
        Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.Key.StartsWith("Comlited_") && e.Key.EndsWith("_Picture_Result"));
        Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.Key == "interstitial_request");
        Assert.Contains(AppsFlyer.Events, e => e.Name == "matches_count_1");
        Assert.Contains("matches_count_1", Tenjin.Events);
    }

    [Fact]
    public void CrossPromo_ShowsOnStartOfALaterSession_AndOnResumeAfterALongPause()
    {
        EngineHost.Reset();
        // One earlier session is recorded, so this launch counts as a later session and shows a
        // cross-promo at start.
        StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount = 1;
        Launch();
        EngineHost.RunSeconds(1);
        Assert.Equal(new[] { "interstitial" }, Tapdaq.Calls);

        // A 5-second pause brings no promo but an 11-second one does, so the resume threshold lies
        // between 5 and 11 seconds.
        PauseFor(5);
        Assert.Single(Tapdaq.Calls);
        PauseFor(11);
        Assert.Equal(2, Tapdaq.Calls.Count);
    }

    [Fact]
    public void CrossPromo_SuppressedResume_DoesNotBlockLaterPromos()
    {
        EngineHost.Reset();
        Launch();
        // The manual strategy suppresses while SuppressManually is true. Turning it off lets the
        // next long resume show a promo again.
        var suppression = new ManualCrossPromoSuppressionStrategy(true);
        AdvertisingManager.Instance.SuppressCrossPromo(suppression);

        PauseFor(11);
        Assert.Empty(Tapdaq.Calls);

        suppression.SuppressManually = false;
        PauseFor(11);
        Assert.Single(Tapdaq.Calls);
    }

    [Fact]
    public void CrossPromo_AutoResetSuppression_LastsOnlyUntilTheResumeEnds()
    {
        EngineHost.Reset();
        Launch();
        AdvertisingManager.Instance.SuppressCrossPromo(new AutoResetCrossPromoSuppressionStrategy());

        // Neither resume shows a promo, yet a direct ShowCrossPromo afterwards does, so the
        // suppression no longer applies once the resumes are over.
        PauseFor(5);
        PauseFor(11);
        Assert.Empty(Tapdaq.Calls);

        AdsHelper.ShowCrossPromo();
        Assert.Single(Tapdaq.Calls);
    }

    /// <summary>
    /// An AOP aspect joined to both billing join points. Each call appends one line to Log:
    /// "purchase" or the reason kind, followed by whether the purchase succeeded.
    /// </summary>
    class BillingListener : IAopAspect, IOnBillingProductPurchaseJP, IOnBillingProductReasonablePurchaseJP
    {
        public readonly List<string> Log = new List<string>();
        public string Id { get { return "billing"; } }
        public void OnRegister() { }
        public void OnBillingProductPurchase(InAppEventArgs purchaseResult) { Log.Add("purchase " + purchaseResult.Succeeded); }
        public void OnBillingProductReasonablePurchase(InAppEventArgs purchaseResult, string reasonKind) { Log.Add(reasonKind + " " + purchaseResult.Succeeded); }
    }

    [Fact]
    public void Purchase_ReachesBothBillingJoinPointsWithItsResult()
    {
        EngineHost.Reset();
        Billing.Charge = id => false;
        var listener = new BillingListener();
        // Builds a host with only in-app purchases and this aspect, without Launch, so no ad
        // managers or app scenes take part.
        HiveFoundation.CreateHost().AddInAppPurchase(InAppProducts.All).AddAopAspects(listener).BuildAndRun();

        InAppPurchases.PurchaseProduct(InAppProducts.YearlySubscription, "payload", null);

        // The plain purchase join point is reached before the reasoned one, which gets the payload
        // as its reason kind; both see Succeeded false because Charge fails.
        Assert.Equal(new[] { "purchase False", "payload False" }, listener.Log);
    }
}
