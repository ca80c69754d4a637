/*
 * Offers overloads that all end in the settings overload, which registers one new plugin. The
 * product overloads first add to the shared profile catalogue, whose Add rejects an identifier
 * already present.
 */
using System.Collections.Generic;

namespace Hive.InAppPurchases
{
	public static class InAppPurchasePluginExtension
	{
        public static IHiveHostBuilder AddInAppPurchase(this IHiveHostBuilder builder, IEnumerable<InAppProduct> products)
        {
            var setting = AppProfile.Instance.InAppPurchases;
            // Null products registers the plugin with the catalogue unchanged.
            if (products != null)
            {
                foreach (var product in products)
                    setting.Products.Add(product);
            }

            return AddInAppPurchase(builder, setting);
        }

        public static IHiveHostBuilder AddInAppPurchase(this IHiveHostBuilder builder, params InAppProduct[] products)
        {
            // The cast selects the enumerable overload; without it the array would bind back to
            // this method and recurse.
            return AddInAppPurchase(builder, (IEnumerable<InAppProduct>)products);
        }

		public static IHiveHostBuilder AddInAppPurchase(this IHiveHostBuilder builder, System.Action<InAppPurchasesExtension> setup)
		{
			var setting = AppProfile.Instance.InAppPurchases;
			if (setup != null)
				setup(setting);

			return AddInAppPurchase(builder, setting);
		}

		public static IHiveHostBuilder AddInAppPurchase(this IHiveHostBuilder builder, InAppPurchasesExtension settings)
		{
			return builder.AddPlugin(new InAppPurchasePlugin(settings));
		}
	}
}
