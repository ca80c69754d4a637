/*
 * Holds the purchase options stored in the app profile: two iOS-filtered receipt toggles, a
 * startup product request toggle and the product catalogue.
 */
using Hive;
using System;
using Hive.Application;
using Hive.InAppPurchases;

[Serializable]
public sealed class InAppPurchasesExtension : AppProfileExtension
{
	[ToggleLeft("Enable iTunes Receipt Verifier")]
    [AppProfileFilter(ProfileType = typeof(IosAppProfile))]
	public bool EnableItunesReceiptVerifier;

    [ToggleLeft("Request products data on startup")]
    public bool RequestProductsDataOnStartup;

    [ToggleLeft]
    [AppProfileFilter(ProfileType = typeof(IosAppProfile))]
    public bool EnableLocalReceiptVerifier = true;

    /// <summary>
    /// Kept out of serialization; the catalogue starts empty and is filled in code, for example by
    /// AddInAppPurchase.
    /// </summary>
    [NonSerialized]
    private InAppProductsCollection _products = new InAppProductsCollection();

    public override bool CanDisable
    {
        get { return true; }
    }

    /// <summary>
    /// Collection of product available for purchase.
    /// </summary>
    public InAppProductsCollection Products
    {
        get { return _products; }
    }
}
