/*
 * PellaVik's log: messages reach the engine log only while Enabled.
 */
using UnityEngine;

namespace Hive.PellaVik
{
    public static class CustomDebug
    {
        public static bool Enabled;

        public static void Log(string message)
        {
            if (Enabled)
                Debug.Log(message);
        }

        public static void LogWarning(string message)
        {
            if (Enabled)
                Debug.LogWarning(message);
        }
    }
}
