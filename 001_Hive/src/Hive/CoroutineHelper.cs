/*
 * Drives coroutines through CoroutineExecutor in one of two ways. One runs them to completion in a
 * single call. The other runs them inside a Unity coroutine that yields a frame only after a
 * real-time budget is used up, so nested steps run back to back within a frame.
 */
using System.Collections;

using UnityEngine;


namespace Hive
{
    public static class CoroutineHelper
    {
        public static void ExecuteCoroutineSynchronously(IEnumerator coroutine)
        {
            var executor = new CoroutineExecutor(coroutine);
            // Blocks until the whole nested chain finishes, and any yielded values are ignored.
            while (executor.MoveNext()) { }
        }

        public static Coroutine StartCoroutine(this MonoBehaviour target, IEnumerator coroutine, float executionTimeThreshold)
        {
            return target.StartCoroutine(CoroutineWithTimeThreshold(coroutine, executionTimeThreshold));
        }

        public static IEnumerator CoroutineWithTimeThreshold(IEnumerator coroutine, float executionTimeThreshold)
        {
            var ce = new CoroutineExecutor(coroutine);

            float ts = Time.realtimeSinceStartup;
            bool rs = true;

            while (rs)
            {
                rs = ce.MoveNext();

                if (!rs) yield break;

                if ((Time.realtimeSinceStartup - ts) >= executionTimeThreshold)
                {
                    yield return null;
                    ts = Time.realtimeSinceStartup;
                }
            }
        }
    }
}
