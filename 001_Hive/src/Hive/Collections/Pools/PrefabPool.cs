/*
 * Pool of Unity component instances cloned from one prefab into a container object. Created items
 * are named after the prefab plus a running counter. When _changeActive is set, items are kept
 * inactive while idle and activated when taken. destroyItem destroys the whole GameObject.
 */
using Hive.Helpers;
using UnityEngine;

namespace Hive.Collections.Pools
{
    public class PrefabPool<T> : Pool<T> where T : MonoBehaviour
    {
        private readonly T _itemPrefab;
        private readonly GameObject _container;
        private bool _changeLayer;
        private bool _changeActive;
        private int _instancesCount = 0;

        public PrefabPool(T itemPrefab, GameObject container, bool changeActive, bool changeLayer, int additionalCapacity)
            : base(additionalCapacity)
        {
            _itemPrefab = itemPrefab;
            _container = container;
            _changeActive = changeActive;
            _changeLayer = changeLayer;
        }

        protected override void onAfterTake(T item)
        {
            if (_changeActive)
                item.gameObject.SetActive(true);
            // The object is activated before the listeners run, so they see it active; on release
            // the listeners run first and the object is then deactivated.
            base.onAfterTake(item);
        }

        protected override void onBeforeRelease(T item)
        {
            base.onBeforeRelease(item);
            if (_changeActive)
                item.gameObject.SetActive(false);
        }

        protected override T createItem()
        {
            T instance = _itemPrefab.Instantiate<T>(_container, _changeLayer);
            if (null == instance)
            {
                Debug.LogError(string.Format("PrefabPool.createItem<{0}>() - could not create item", typeof(T)));
                return null;
            }
            if (_changeActive)
                instance.gameObject.SetActive(false);
            // The counter goes up for each created instance, so a prefab named "Coin" gives
            // Coin_0, Coin_1 and so on; it is not reset by Clear.
            instance.name = string.Format("{0}_{1}", _itemPrefab.name, _instancesCount++);
            return instance;
        }

        protected override void destroyItem(T item)
        {
            Object.Destroy(item.gameObject);
        }
    }
}
