/*
 * iPhone facts the layouts need. The iPhone X (and XS) screen is 1125x2436 pixels, in either
 * orientation.
 */
using UnityEngine;

namespace Hive
{
    public static class iPhone
    {
        public static bool IsIPhoneX
        {
            get { return Mathf.Min(Screen.width, Screen.height) == 1125 && Mathf.Max(Screen.width, Screen.height) == 2436; }
        }
    }
}
