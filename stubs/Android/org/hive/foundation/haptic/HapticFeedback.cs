/*
 * Stands in for the Java class org.hive.foundation.haptic.HapticFeedback (the device's vibrator):
 * nothing vibrates; each call is recorded in Calls.
 */
using System.Collections.Generic;

namespace org.hive.foundation.haptic
{
    public static class HapticFeedback
    {
        public static readonly List<string> Calls = new List<string>();

        public static void notification(string type)
        {
            Calls.Add("notification " + type);
        }

        public static void impact(string force)
        {
            Calls.Add("impact " + force);
        }
    }
}
