/*
 * Base of the foundation: keeps its one instance on a GameObject that survives scene loads, gives
 * the storage paths and the log level, and waits for async operations in a coroutine.
 */
using System.Collections;
using Hive.Async;
using UnityEngine;

namespace Hive
{
    public enum LogLevel
    {
        None = 0,
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warning = 5,
        Error = 6,
    }

    public abstract class FoundationBase : MonoBehaviour
    {
        private static FoundationBase _instance;

        protected static T GetFoundationInstance<T>() where T : FoundationBase
        {
            if (_instance == null)
            {
                var gameObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(gameObject);

                _instance = gameObject.AddComponent<T>();
            }

            return (T)_instance;
        }

        public virtual string InternalStoragePath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }

        public virtual string ExternalStoragePath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }

        public abstract LogLevel LogLevel { get; set; }

        public IEnumerator WaitOperations(params IAsyncOperation[] operations)
        {
            foreach (var operation in operations)
            {
                while (operation != null && !operation.IsComplete())
                {
                    yield return null;
                }
            }
        }
    }
}
