/*
 * Instantiates prefabs, either loaded from Resources or passed in, and attaches each copy under a
 * parent through AppendTo. AppendTo resets the copy's local scale and position and can copy the
 * parent's layer. The instantiating methods return null for a null prefab, and the generic ones
 * hand back a component of the copy.
 */
using UnityEngine;

namespace Hive.Helpers
{
    public static class PrefabHelper
    {
        public static T LoadPrefab<T>(string prefabPath, GameObject parent, bool setLayer = true) where T : Component
        {
            return Instantiate<T>(Resources.Load(prefabPath) as GameObject, parent, setLayer);
        }

        public static T Instantiate<T>(GameObject prefab, GameObject parent, bool setLayer = true) where T : Component
        {
            if (prefab == null)
                return null;

            GameObject instance = Object.Instantiate(prefab);

            AppendTo(parent, instance, setLayer);

            // This is null when the copy has no T, but the copy still stays attached under parent.
            return instance.GetComponent<T>();
        }

        public static T Instantiate<T>(this Component prefab, GameObject parent, bool setLayer = true) where T : Component
        {
            if (prefab == null)
                return null;

            T instance = Object.Instantiate(prefab) as T;

            AppendTo(parent, instance.gameObject, setLayer);

            return instance;
        }

        public static GameObject Instantiate(GameObject prefab, GameObject parent, bool setLayer = true)
        {
            if (prefab == null)
                return null;

            GameObject instance = Object.Instantiate(prefab);

            AppendTo(parent, instance, setLayer);

            return instance;
        }

        public static void AppendTo(GameObject parent, GameObject obj, bool setLayer = true)
        {
            // Assigning parent this way keeps the world transform, so local scale and position are
            // overwritten just after. Only the root object's layer changes, not its children's.
            obj.transform.parent = parent.transform;

            if (setLayer)
            {
                obj.transform.gameObject.layer = parent.layer;
            }

            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
