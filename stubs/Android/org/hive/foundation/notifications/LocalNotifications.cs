/*
 * Stands in for the Java class org.hive.foundation.notifications.LocalNotifications (the device's
 * local notifications): nothing is shown; each call is recorded in Calls.
 */
using System.Collections.Generic;

namespace org.hive.foundation.notifications
{
    public static class LocalNotifications
    {
        public static readonly List<string> Calls = new List<string>();

        public static void schedule(string id, string message, long triggerAtMillis)
        {
            Calls.Add("schedule " + id + " " + message + " " + triggerAtMillis);
        }

        public static void cancelAll()
        {
            Calls.Add("cancelAll");
        }

        public static void requestPermissions()
        {
            Calls.Add("requestPermissions");
        }
    }
}
