/*
 * One component of type T per app: Instance finds the live one or makes it on its own GameObject
 * that survives scene loads.
 */
using UnityEngine;

namespace Hive.PellaVik
{
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var gameObject = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(gameObject);
                        _instance = gameObject.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
