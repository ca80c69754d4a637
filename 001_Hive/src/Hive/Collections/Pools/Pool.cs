/*
 * Generic stack-based object pool: subclasses supply createItem and destroyItem, and the pool
 * raises events around creating, taking, releasing and destroying items. Idle items sit on a
 * stack. TakeItem pops one and grows the stack by the additional capacity when it is empty,
 * ReleaseItem pushes one back, and Clear destroys only the idle items. Events are raised through
 * protected virtual methods so that subclasses can act before or after the listeners.
 */
using System;
using System.Collections.Generic;

namespace Hive.Collections.Pools
{
    public abstract class Pool<T>
    {
        public event Action<T> OnCreate;
        public event Action<T> OnAfterTake;
        public event Action<T> OnBeforeRelease;
        public event Action<T> OnAfterRelease;
        public event Action<T> OnBeforeDestroy;

        protected Stack<T> _items;
        protected int _additionalCapacity;

        protected abstract T createItem();
        protected abstract void destroyItem(T item);

        protected virtual void onCreate(T item)
        {
            if (null != OnCreate)
                OnCreate(item);
        }

        protected virtual void onAfterTake(T item)
        {
            if (null != OnAfterTake)
                OnAfterTake(item);
        }

        protected virtual void onBeforeRelease(T item)
        {
            if (null != OnBeforeRelease)
                OnBeforeRelease(item);
        }

        protected virtual void onAfterRelease(T item)
        {
            if (null != OnAfterRelease)
                OnAfterRelease(item);
        }

        protected virtual void onBeforeDestroy(T item)
        {
            if (null != OnBeforeDestroy)
                OnBeforeDestroy(item);
        }

        protected Pool(int additionalCapacity)
        {
            _items = new Stack<T>();
            _additionalCapacity = additionalCapacity;
        }

        public void IncreaseCapacity(int size)
        {
            for (var i = 0; i < size; i++)
            {
                var item = createItem();
                onCreate(item);
                _items.Push(item);
            }
        }

        public T TakeItem()
        {
            // For example, with additional capacity 2 and an empty stack, two items are created,
            // onCreate fires for each, and one is popped, leaving one idle.
            if (_items.Count == 0)
                IncreaseCapacity(_additionalCapacity);

            var item = _items.Pop();
            onAfterTake(item);
            return item;
        }

        public void ReleaseItem(T item)
        {
            // Releasing an item that is already idle is ignored, so a double release does not add
            // it twice; Contains scans the whole stack.
            if (_items.Contains(item))
                return;
            onBeforeRelease(item);
            _items.Push(item);
            onAfterRelease(item);
        }

        public void Clear()
        {
            // Items that are currently taken out are not on the stack, so they are not destroyed
            // here.
            while (_items.Count > 0)
            {
                var item = _items.Pop();
                onBeforeDestroy(item);
                destroyItem(item);
            }
        }
    }
}
