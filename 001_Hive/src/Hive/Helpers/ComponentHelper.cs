/*
 * Resolves a component of a requested type from an object that may already be that type, a
 * GameObject, or a Component on one. GetComponent uses Unity's generic lookup, while
 * GetComponentInterface uses the Type-based overload with an as cast. Both return null when
 * nothing matches or when obj is of some other kind.
 */
using UnityEngine;

namespace Hive.Helpers
{
    public static class ComponentHelper
    {
        public static TComponent GetComponent<TComponent>(object obj) where TComponent : class
        {
            // The direct cast is tried first, so an object that already is a TComponent comes back
            // unchanged with no lookup.
            TComponent component = obj as TComponent;

            if (component == null)
            {
                GameObject gameObject = obj as GameObject;

                if (gameObject != null)
                {
                    component = gameObject.GetComponent<TComponent>();
                }
                else
                {
                    Component unityComponent = obj as Component;

                    if (unityComponent != null)
                    {
                        // A Component searches its own GameObject, so sibling components are found
                        // too.
                        component = unityComponent.GetComponent<TComponent>();
                    }
                }
            }

            return component;
        }

        public static TComponent GetComponentInterface<TComponent>(object obj) where TComponent : class
        {
            TComponent component = obj as TComponent;

            if (component == null)
            {
                GameObject gameObject = obj as GameObject;

                if (gameObject != null)
                {
                    component = gameObject.GetComponent(typeof(TComponent)) as TComponent;
                }
                else
                {
                    Component unityComponent = obj as Component;

                    if (unityComponent != null)
                    {
                        component = unityComponent.GetComponent(typeof(TComponent)) as TComponent;
                    }
                }
            }

            return component;
        }
    }
}
