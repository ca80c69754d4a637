/*
 * Purchase event callback that takes a sender object and InAppEventArgs.
 */
namespace Hive.InAppPurchases
{
    public delegate void InAppEventHandler(object sender, InAppEventArgs args);
}
