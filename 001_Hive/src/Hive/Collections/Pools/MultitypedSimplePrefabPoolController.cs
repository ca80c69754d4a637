/*
 * Adds generic take and release calls that use a component type as the pool key: taking uses the
 * requested type parameter, and releasing uses the item's runtime type.
 */
using System;
using UnityEngine;

namespace Hive.Collections.Pools
{
    public abstract class MultitypedSimplePrefabPoolController<TItem> : MultitypedPrefabPoolController<TItem, Type> where TItem : MonoBehaviour
    {
        public TSlotImpl TakeItem<TSlotImpl>() where TSlotImpl : TItem
        {
            var key = typeof(TSlotImpl);
            return TakeItem(key) as TSlotImpl;
        }

        public void ReleaseItem<TSlotImpl>(TSlotImpl slot) where TSlotImpl : TItem
        {
            var key = slot.GetType();
            ReleaseItem(key, slot);
        }
    }
}
