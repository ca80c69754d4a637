/*
 * Callback signature that receives a RootObject.
 */

namespace Hive
{
    public delegate void RootLoadedHandler(RootObject root);
} // namespace Hive
