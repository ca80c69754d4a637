/*
 * Base of the app's delegate: launches the app once, when the first delegate wakes, and follows
 * the foundation's resume and pause.
 */
using UnityEngine;

namespace Hive
{
    public abstract class AppDelegateBase : MonoBehaviour
    {
        protected abstract void OnLaunch();

        protected virtual void OnResume()
        {

        }

        protected virtual void OnPause()
        {

        }

        protected virtual void Awake()
        {
            var foundation = HiveFoundation.Instance;

            if (foundation.Started) return;

            foundation.Resume += OnResume;
            foundation.Pause += OnPause;

            OnLaunch();
        }
    }
}
