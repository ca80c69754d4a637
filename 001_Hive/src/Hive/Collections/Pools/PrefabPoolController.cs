/*
 * A MonoBehaviour wrapper around a single PrefabPool set up from serialized fields. Init builds
 * the pool once, subscribes the virtual hooks to its events and fills it with the initial
 * capacity; the public methods then forward to the pool. No hook is wired to OnBeforeDestroy.
 * Clear empties the pool but keeps it, so Initialized stays true.
 */
using UnityEngine;

namespace Hive.Collections.Pools
{
    public class PrefabPoolController<TItem> : MonoBehaviour where TItem : MonoBehaviour
    {
        [SerializeField]
        protected TItem _itemPrefab;
        [SerializeField]
        protected GameObject _itemsContainer;

        protected PrefabPool<TItem> _itemsPool;

        [SerializeField]
        private int _initialCapacity = 1;
        [SerializeField]
        private int _additionalCapacity = 1;
        [SerializeField]
        private bool _changeActive = true;
        [SerializeField]
        private bool _changeLayer = true;
        [SerializeField]
        private bool _initOnAwake = true;

        public bool Initialized { get { return null != _itemsPool; } }

        protected virtual void Awake()
        {
            // Awake does not check Initialized, but Init does nothing once the pool exists.
            if(_initOnAwake)
                Init();
        }

        public void Init()
        {
            if (_itemsPool == null)
            {
                _itemsPool = new PrefabPool<TItem>(_itemPrefab, _itemsContainer, _changeActive, _changeLayer, _additionalCapacity);
                // The hooks are subscribed before IncreaseCapacity so that onCreate sees the
                // initial items.
                _itemsPool.OnCreate += onCreate;
                _itemsPool.OnAfterTake += onAfterTake;
                _itemsPool.OnBeforeRelease += onBeforeRelease;
                _itemsPool.OnAfterRelease += onAfterRelease;
                _itemsPool.IncreaseCapacity(_initialCapacity);
                onInit();
            }
        }

        /// <summary>
        /// IncreaseCapacity, TakeItem, ReleaseItem and Clear use _itemsPool directly, so Init must
        /// have run before any of them is called.
        /// </summary>
        public void IncreaseCapacity(int size)
        {
            _itemsPool.IncreaseCapacity(size);
        }

        public TItem TakeItem()
        {
            return _itemsPool.TakeItem();
        }

        public void ReleaseItem(TItem item)
        {
            _itemsPool.ReleaseItem(item);
        }

        public void Clear()
        {
            _itemsPool.Clear();
        }

        protected virtual void onInit()
        { }

        protected virtual void onCreate(TItem item)
        { }

        protected virtual void onAfterTake(TItem item)
        { }

        protected virtual void onBeforeRelease(TItem item)
        { }

        protected virtual void onAfterRelease(TItem item)
        { }
    }
}
