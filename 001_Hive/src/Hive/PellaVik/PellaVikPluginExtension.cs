/*
 * Registers the PellaVik plugin with the settings of the shared profile, after the setup action
 * has changed them.
 */
using System;

namespace Hive.PellaVik
{
    public static class PellaVikPluginExtension
    {
        public static IHiveHostBuilder AddPellaVik(this IHiveHostBuilder builder, Action<PellaVikExtension> setup)
        {
            var settings = AppProfile.Instance.PellaVik;
            if (setup != null)
                setup(settings);

            return builder.AddPlugin(new PellaVikPlugin(settings));
        }
    }
}
