/*
 * A multityped pool controller set up from a serialized prefab list, with each prefab's
 * CollectionKey used as its pool key and every pool given the same default initial and additional
 * capacities. The base Init calls getPoolsPrefabs, which builds the key-to-prefab dictionary and
 * skips null entries and repeated keys, logging an error for each.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hive.Collections.Pools
{
    public class MultitypedListInitPrefabPoolController<TItem, TKey> : MultitypedPrefabPoolController<TItem, TKey> where TItem : MonoBehaviour, ICollectionKeyProvider<TKey>
    {
        [SerializeField]
        protected List<TItem> _prefabs;

        [SerializeField]
        protected int _defaultInitialCapacity = 1;
        [SerializeField]
        protected int _defaultAdditionalCapacity = 1;

        protected override Dictionary<TKey, TItem> getPoolsPrefabs()
        {
            return createPrefabsDic(_prefabs);
        }

        protected override int getPullInitialCapacity(TKey key)
        {
            return _defaultInitialCapacity;
        }

        protected override int getPullAdditionalCapacity(TKey key)
        {
            return _defaultAdditionalCapacity;
        }

        private Dictionary<TKey, TItem> createPrefabsDic(List<TItem> prefabsList)
        {
            var prefabsDic = new Dictionary<TKey, TItem>();
            foreach (var prefab in prefabsList)
            {
                if (null == prefab)
                {
                    Debug.LogError(string.Format("Warning! SimpleMultitypedListInitPoolController<{0}>.createPrefabsDic() - NULL prefab", typeof(TItem)));
                    continue;
                }

                // The first prefab with a given key wins; for example, prefabs A (key 1) and B
                // (key 1) produce a pool for A only.
                if (prefabsDic.ContainsKey(prefab.CollectionKey))
                {
                    Debug.LogError(string.Format("Warning! SimpleMultitypedListInitPoolController<{0}>.createPrefabsDic() - dublicate prafab with key '{1}", typeof(TItem), prefab.CollectionKey));
                    continue;
                }
                prefabsDic.Add(prefab.CollectionKey, prefab);
            }
            return prefabsDic;
        }

        /// <summary>
        /// Finds the pool through the item's own CollectionKey, so the caller does not have to pass
        /// the key.
        /// </summary>
        public void ReleaseItem(TItem item)
        {
            ReleaseItem(item.CollectionKey, item);
        }
    }
}
