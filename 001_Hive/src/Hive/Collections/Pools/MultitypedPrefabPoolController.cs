/*
 * Keeps one PrefabPool per key, built from a prefab dictionary that a subclass supplies, and sends
 * take and release calls to the pool for the given key. Init, run from Awake unless disabled, asks
 * the subclass for prefabs and capacities, creates the pools under a shared container and forwards
 * each pool's lifecycle events to per-key virtual hooks. ReInit adds and removes pools to match a
 * new prefab dictionary. Clear destroys the idle items and drops the dictionary, after which
 * Initialized is false and Init can run again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hive.Collections.Pools
{
    public abstract class MultitypedPrefabPoolController<TItem, TKey> : MonoBehaviour where TItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject _itemsContainer;

        /// <summary>
        /// Non-null exactly while the controller is initialized; Initialized checks this field.
        /// </summary>
        protected Dictionary<TKey, PrefabPool<TItem>> _poolsDic;

        protected abstract Dictionary<TKey, TItem> getPoolsPrefabs();
        protected abstract int getPullInitialCapacity(TKey key);
        protected abstract int getPullAdditionalCapacity(TKey key);

        [SerializeField]
        private bool _changeActive = true;
        [SerializeField]
        private bool _changeLayer = true;
        [SerializeField]
        private bool _initOnAwake = true;

        public bool Initialized { get { return null != _poolsDic; } }

        protected virtual void Awake()
        {
            // Init guards itself too; when _initOnAwake is false, a caller is expected to run Init
            // later.
            if (!Initialized && _initOnAwake)
                Init();
        }

        public void Init()
        {
            if (Initialized)
                return;

            var poolsPrefabs = getPoolsPrefabs();

            // A null or empty prefab dictionary leaves the controller uninitialized, so later take
            // and release calls log errors.
            if (null == poolsPrefabs || poolsPrefabs.Count == 0)
            {
                Debug.LogError("Error! MultitypedPrefabPoolController.Init() - pools prefabs dictionary is empty");
                return;
            }

            _poolsDic = new Dictionary<TKey, PrefabPool<TItem>>();
            foreach (var key in poolsPrefabs.Keys)
            {
                // A null prefab gets no pool, so its key is treated as unsupported in TakeItem and
                // ReleaseItem.
                if (null!=poolsPrefabs[key])
                    _poolsDic.Add(key, createPool(key, poolsPrefabs[key], getPullInitialCapacity(key), getPullAdditionalCapacity(key)));
                else
                    Debug.LogError("Error! MultitypedPrefabPoolController.Init() - NULL prefab with key = " + key);
            }
            onInit();
        }

        public void ReInit()
        {
            if (!Initialized)
            {
                Debug.LogError(string.Format("Error! MultitypedPrefabPoolController.ReInit<{0}, {1}>() - pull is not initialized", typeof(TKey), typeof(TItem)));
                return;
            }

            var poolsPrefabs = getPoolsPrefabs();

            // Keys are copied into a list because removing from _poolsDic while enumerating it
            // would throw; only the idle items of a removed pool are destroyed.
            foreach (var key in new List<TKey>(_poolsDic.Keys))
                if (!poolsPrefabs.ContainsKey(key))
                {
                    _poolsDic[key].Clear();
                    _poolsDic.Remove(key);
                }

            // Existing keys keep their pool and its contents even if their prefab changed; only
            // new keys get a fresh pool.
            foreach (var key in poolsPrefabs.Keys)
            {
                if (!_poolsDic.ContainsKey(key))
                {
                    if (null!=poolsPrefabs[key])
                        _poolsDic.Add(key, createPool(key, poolsPrefabs[key], getPullInitialCapacity(key), getPullAdditionalCapacity(key)));
                    else
                        Debug.LogError("Error! MultitypedPrefabPoolController.ReInit() - invalid implimentation : NULL prefab with key = " + key);
                }
            }
            onReInit();
        }

        public TItem TakeItem(TKey key)
        {
            if (!Initialized)
            {
                Debug.LogError(string.Format("Error! MultitypedPrefabPoolController.TakeItem<{0}, {1}>({2}) - pull is not initialized", typeof(TKey), typeof(TItem), key));
                return null;
            }

            if (!_poolsDic.ContainsKey(key))
            {
                Debug.LogError(string.Format("Error! MultitypedPrefabPoolController.TakeItem<{0}, {1}>({2}) - unsupported key", typeof(TKey), typeof(TItem), key));
                return null;
            }

            // An empty pool first grows by its additional capacity and then pops an item.
            return _poolsDic[key].TakeItem();
        }

        public void ReleaseItem(TKey key, TItem item)
        {
            if (!Initialized)
            {
                Debug.LogError(string.Format("Error! MultitypedPrefabPoolController.ReleaseItem<{0}, {1}>({2}) - pull is not initialized", typeof(TKey), typeof(TItem), key));
                return;
            }

            if (!_poolsDic.ContainsKey(key))
            {
                Debug.LogError(string.Format("Error! MultitypedPrefabPoolController.ReleaseItem<{0}, {1}>({2}) - unsupported key", typeof(TKey), typeof(TItem), key));
                return;
            }

            // An item must be released under the key it was taken with; a different key pushes it
            // into another prefab's pool.
            _poolsDic[key].ReleaseItem(item);
        }

        public void Clear()
        {
            if (!Initialized)
                return;
            // The hook runs while the pools still hold their items.
            onBeforeClear();
            foreach (var pool in _poolsDic.Values)
                pool.Clear();
            _poolsDic.Clear();
            // Setting the dictionary to null turns Initialized back to false.
            _poolsDic = null;
        }

        #region private methods
        /// <summary>
        /// Each lambda captures key so that the shared hooks know which pool raised the event;
        /// initialCapacity items are created at once, and each one fires onCreate.
        /// </summary>
        private PrefabPool<TItem> createPool(TKey key, TItem pefab, int initialCapacity, int additionalCapacity)
        {
            var pool = new PrefabPool<TItem>(pefab, _itemsContainer, _changeActive, _changeLayer, additionalCapacity);

            pool.OnCreate += (item) => onCreate(key, item);
            pool.OnAfterTake += (item) => onAfterTake(key, item);
            pool.OnBeforeRelease += (item) => onBeforeRelease(key, item);
            pool.OnAfterRelease += (item) => onAfterRelease(key, item);
            pool.OnBeforeDestroy += (item) => onBeforeDelete(key, item);

            pool.IncreaseCapacity(initialCapacity);
            return pool;
        }
        #endregion

        #region virtual methods
        protected virtual void onInit() { }
        protected virtual void onReInit() { }
        protected virtual void onBeforeClear() { }
        protected virtual void onCreate(TKey key, TItem item) { }
        protected virtual void onAfterTake(TKey key, TItem item) { }
        protected virtual void onBeforeRelease(TKey key, TItem item) { }
        protected virtual void onAfterRelease(TKey key, TItem item) 
        {
            // The default after-release hook moves the item back under _itemsContainer and resets
            // its local position and rotation; an override that does not call base skips this.
            item.transform.parent = _itemsContainer.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        protected virtual void onBeforeDelete(TKey key, TItem item) { }
        #endregion
    }
}
