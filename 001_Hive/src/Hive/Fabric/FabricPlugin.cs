/*
 * Host plugin that starts Fabric's SDK (its crash reporting).
 */
namespace Hive.Fabric
{
    internal class FabricPlugin : IHivePlugin
    {
        public string Name
        {
            get { return "Fabric"; }
        }

        public void Run()
        {
            // global:: is needed because, inside Hive.Fabric, the name Fabric would resolve to
            // this namespace instead of the SDK's.
            global::Fabric.Runtime.Fabric.Initialize();
        }
    }

    public static class FabricPluginExtension
    {
        public static IHiveHostBuilder AddFabric(this IHiveHostBuilder builder)
        {
            return builder.AddPlugin(new FabricPlugin());
        }
    }
}
