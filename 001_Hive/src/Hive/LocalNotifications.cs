/*
 * Local notifications through the device's notification plug-in: schedule one for a local date and
 * time, cancel every scheduled one, and ask the user for permission to show them.
 */
using System;
using UnityEngine;

namespace Hive
{
    public static class LocalNotifications
    {
        private static AndroidJavaClass Native
        {
            get { return new AndroidJavaClass("org.hive.foundation.notifications.LocalNotifications"); }
        }

        public static void Schedule(string id, string message, DateTime date)
        {
            Native.CallStatic("schedule", id, message, new DateTimeOffset(date).ToUnixTimeMilliseconds());
        }

        public static void CancelAll()
        {
            Native.CallStatic("cancelAll");
        }

        public static void RequestPermissions()
        {
            Native.CallStatic("requestPermissions");
        }
    }
}
