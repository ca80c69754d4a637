/*
 * The settings that the game ships: its bundle id and version, the Google Play profile, and the
 * in-app purchase and PellaVik extensions. One profile per app run.
 */
using Hive;
using Hive.Application;
using Hive.PellaVik;

public enum AppUrlType
{
    PlatformDefault,
}

public class AppProfile
{
    private static AppProfile _instance;
    private static HiveFoundation _foundation;

    public static AppProfile Instance
    {
        get
        {
            var foundation = HiveFoundation.Instance;

            // The profile is rebuilt whenever HiveFoundation.Instance is a different object from
            // the cached one, so a new foundation starts from the default values again.
            if (_instance == null || _foundation != foundation)
            {
                _foundation = foundation;
                _instance = new AppProfile();
            }

            return _instance;
        }
    }

    /// <summary>
    /// This goes through Instance, so it also follows a change of foundation.
    /// </summary>
    public static GooglePlayAppProfile GooglePlay
    {
        get { return Instance._googlePlay; }
    }

    private readonly GooglePlayAppProfile _googlePlay = new GooglePlayAppProfile
    {
        SharedFilesProviderAuthorities = "example.veltano.polyartbook.fileprovider",
    };

    public string BundleId = "example.veltano.polyartbook";

    public string ProductVersion = "1.0";

    public InAppPurchasesExtension InAppPurchases = new InAppPurchasesExtension();

    public PellaVikExtension PellaVik = new PellaVikExtension { AppLovinSettings = { Enabled = true } };

    /// <summary>
    /// The link is built from appId, or from BundleId when appId is null. An empty appId is kept as
    /// it is.
    /// </summary>
    public string GetApplicationPageUrl(AppUrlType urlType = AppUrlType.PlatformDefault, string appId = null)
    {
        return "https://play.google.com/store/apps/details?id=" + (appId ?? BundleId);
    }
}
