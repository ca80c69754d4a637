/*
 * Exposes a read-only key of type TKey.
 */
namespace Hive.Collections
{
    public interface ICollectionKeyProvider<TKey>
    {
        TKey CollectionKey { get; }
    }
} // namespace Hive.Collections
