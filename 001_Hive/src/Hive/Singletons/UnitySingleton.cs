using UnityEngine;

namespace Hive.Singletons
{
    /// <summary>
    /// The one component of type T, made on a new GameObject when there is none alive.
    /// </summary>
    public static class UnitySingleton<T> where T : Component
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }

                return _instance;
            }
        }
    }
} // namespace Hive.Singletons
