/*
 * Starts the app and handles its lifecycle. OnLaunch sets frame rate and touch, hooks subscription
 * changes, builds the service host, applies sound and shadow settings from persisted Player data
 * and loads the Splash scene. Start picks the UI language. Subscription changes either turn ads
 * off for premium accounts or show a subscribe dialog once after a delay. Pause and resume
 * schedule and cancel a return notification, and LocalNotificationActive stops repeated pauses
 * without a resume from scheduling it twice.
 */
using Facebook.Unity;
using Hive;
using Hive.Async.Scenarios;
using Hive.Async.Scenarios.Impl;
using Hive.Fabric;
using Hive.InAppPurchases;
using Hive.IO.StorageFiles;
using Hive.PellaVik;
using Hive.TimeUtils;
using PolyArtbook;
using PolyArtbook.Serialization;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Analytics;

public class AppDelegate : AppDelegateBase
{
    #region Base Methods

    bool LocalNotificationActive;

    protected override void OnLaunch()
    {
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = true;

        // Hooked before BuildAndRun, so a subscription change raised while the host starts still
        // reaches OnSubscriptionsChanged.
        InAppPurchases.SubscriptionsChanged += OnSubscriptionsChanged;

        HiveFoundation.CreateHost()
                      .AddInAppPurchase(InAppProducts.All)
                      .AddFacebook()
                      .AddFabric()
                      .AddPellaVik(ConfigurePellaVik)
                      .BuildAndRun();
        
        SoundManager.Instance.PlaylistPlayingOrder = SoundManager.PlayingOrder.RandomFromList;

        // Stored flags mean enabled, while the sound manager takes mute flags, hence the negation.
        SoundManager.Instance.MuteMusic = !StorageFileSingleton<Player>.Instance.BgmEnabled;
        SoundManager.Instance.MuteSfx = !StorageFileSingleton<Player>.Instance.SfxEnabled;

        SoundManager.Instance.SfxVolume = 0.8f;

        SoundManager.Instance.PlayMusic("Audio/BGM/millions_of_pixels");

        Game.DefaultButtonSfxs = new System.Collections.Generic.List<AudioClip> { SoundManager.Instance.GetClip("Audio/SFX/ui_button") };
        Game.DefaultDialogOpenSfxs = new System.Collections.Generic.List<AudioClip> { SoundManager.Instance.GetClip("Audio/SFX/ui_window_out") };

        Polygon.SetGlobalShadow(!StorageFileSingleton<Player>.Instance.EcoMode);

        SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition("Splash"));
    }

    void Start()
    {
        // Only a Russian system language selects ru-RU; every other language falls back to en.
        switch(Application.systemLanguage)
        {
            case SystemLanguage.Russian:
                LanguageManager.Instance.ChangeLanguage("ru-RU");
                break;
            default:
                LanguageManager.Instance.ChangeLanguage("en");
                break;
        }
    }

    /// <summary>
    /// Cleared on first use, so the promo is scheduled at most once per AppDelegate instance.
    /// </summary>
    bool _showSubscriptionsStartupPromo = true;

    void OnSubscriptionsChanged(InAppProduct[] obj)
    {
        // Premium accounts return before the promo flag is checked, so they never see the dialog.
        if (StorageFileSingleton<Player>.Instance.PremiumAccount)
        {
            AdsHelper.DisableAds();
            return;
        }

        if (_showSubscriptionsStartupPromo)
        {
            _showSubscriptionsStartupPromo = false;

            // Waits half a second longer than the configured cross-promo autoshow delay before
            // showing the dialog.
            new AsyncScenario(
                new TimeWaiterScenarioItem(AppProfile.Instance.PellaVik.AdvertisingManagerSettings.AutoshowCrossPromoOnStartDelay + 0.5f),
                new ActionScenarioItem(() =>
                {
                    // A session count of 0 or 1 gets the Compact dialog; any later session gets
                    // the Popup.
                    if (StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData.AppSessionsCount <= 1)
                    {
                        SubscribeDialog.Show(SubscribeDialog.Type.Compact);
                    }
                    else
                    {
                        SubscribeDialog.Show(SubscribeDialog.Type.Popup);
                    }
                })
            ).Play();
        }
    }

    protected override void OnResume() {
        LocalNotifications.CancelAll();
        LocalNotificationActive = false;
    }

    protected override void OnPause()
    {
        if (!LocalNotificationActive)
        {
            // Midnight today plus 14 hours plus one day: pausing at 09:00 or at 23:30 both target
            // 14:00 the next day, never later the same day.
            var tomorrowAt14 = System.DateTime.Now.Date.AddHours(14).AddDays(1);
            LocalNotifications.Schedule("Notify.Hello", "Come back to our game!", tomorrowAt14);
            LocalNotificationActive = true;
        }
    }

    #endregion

    private void ConfigurePellaVik(PellaVikExtension settings)
    {
        settings.AnalyticsData = StorageFileSingleton<Player>.Instance.VeltanoAnalyticsData;

        var advertisingSettings = settings.AdvertisingManagerSettings;
        // Cross-promo autoshow stays off while the stored session count is 0.
        advertisingSettings.AutoshowCrossPromoOnStart = settings.AnalyticsData.AppSessionsCount > 0;

        if (StorageFileSingleton<Player>.Instance.PremiumAccount)
        {
            advertisingSettings.EnableCrossPromo = false;
            advertisingSettings.EnableInterstitial = false;
            advertisingSettings.EnableBanner = false;
        }
    }
}
