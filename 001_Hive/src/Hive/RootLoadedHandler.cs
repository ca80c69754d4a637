/*
 * Callback signature that receives a RootObject from Hive.FastNavigation.
 */
using Hive.FastNavigation;

namespace Hive
{
    public delegate void RootLoadedHandler(RootObject root);
} // namespace Hive
