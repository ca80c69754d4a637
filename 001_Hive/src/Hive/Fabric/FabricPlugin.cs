/*
 * Host plugin of Fabric, whose SDK the game calls for nothing beyond joining the host.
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
