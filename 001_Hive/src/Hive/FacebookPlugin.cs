/*
 * Host plugin that initialises the Facebook SDK and reports the app's activation once it is ready.
 */
using Facebook.Unity;

namespace Hive
{
    internal class FacebookPlugin : IHivePlugin
    {
        public string Name
        {
            get { return "Facebook"; }
        }

        public void Run()
        {
            // If the SDK is already initialised, activation is reported at once. Otherwise FB.Init
            // is asked to call OnInitComplete when it is done.
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(OnInitComplete);
            }
        }

        private void OnInitComplete()
        {
            // Activation is reported only if initialisation actually succeeded.
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
        }
    }

    public static class FacebookPluginExtension
    {
        public static IHiveHostBuilder AddFacebook(this IHiveHostBuilder builder)
        {
            return builder.AddPlugin(new FacebookPlugin());
        }
    }
}
