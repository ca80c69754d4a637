/*
 * Haptic feedback through the device's vibration plug-in: a notification pattern or an impact of
 * a given force.
 */
using UnityEngine;

namespace Hive
{
    public static class HapticFeedback
    {
        public enum NotificationType
        {
            Error,
        }

        public enum HapticForce
        {
            Light,
        }

        private static AndroidJavaClass Native
        {
            get { return new AndroidJavaClass("org.hive.foundation.haptic.HapticFeedback"); }
        }

        public static void DoHaptic(NotificationType type)
        {
            Native.CallStatic("notification", type.ToString());
        }

        public static void DoHaptic(HapticForce force)
        {
            Native.CallStatic("impact", force.ToString());
        }
    }
}
