/*
 * Keys pools by each prefab's runtime type: the serialized prefab list becomes a Type-to-prefab
 * dictionary, so each component subclass maps to its own pool and TakeItem<T>() finds it. Null
 * entries and a second prefab of the same type are logged and skipped, and every pool gets the
 * same default initial and additional capacities.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hive.Collections.Pools
{
    public class MultitypedSimpleListInitPrefabPoolController<TItem> : MultitypedSimplePrefabPoolController<TItem> where TItem : MonoBehaviour
    {
        [SerializeField]
        protected List<TItem> _prefabs;

        [SerializeField]
        protected int _defaultInitialCapacity = 1;
        [SerializeField]
        protected int _defaultAdditionalCapacity = 1;

        protected override Dictionary<Type, TItem> getPoolsPrefabs()
        {
            return createPrefabsDic(_prefabs);
        }

        protected override int getPullInitialCapacity(Type key)
        {
            return _defaultInitialCapacity;
        }

        protected override int getPullAdditionalCapacity(Type key)
        {
            return _defaultAdditionalCapacity;
        }

        private Dictionary<Type, TItem> createPrefabsDic(List<TItem> prefabsList)
        {
            var prefabsDic = new Dictionary<Type, TItem>();
            foreach (var prefab in prefabsList)
            {
                if (null == prefab)
                {
                    Debug.LogError(string.Format("Warning! SimpleMultitypedListInitPoolController<{0}>.createPrefabsDic() - NULL prefab", typeof(TItem)));
                    continue;
                }
                // GetType returns the concrete component type rather than TItem, so prefabs of
                // different subclasses get separate pools, while two prefabs of the same class
                // clash.
                var prefabType = prefab.GetType();
                if (prefabsDic.ContainsKey(prefabType))
                {
                    Debug.LogError(string.Format("Warning! SimpleMultitypedListInitPoolController<{0}>.createPrefabsDic() - dublicate prafab with key '{1}", typeof(TItem), prefabType));
                    continue;
                }
                prefabsDic.Add(prefabType, prefab);
            }
            return prefabsDic;
        }
    }
}
