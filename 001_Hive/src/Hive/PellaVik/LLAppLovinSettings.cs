/*
 * AppLovin settings. IsDebugEnabled returns EnableDebug only while CustomDebug is enabled, and
 * false otherwise whatever the flag is.
 */
using System;

namespace Hive.PellaVik
{
    [Serializable]
    public class LLAppLovinSettings
    {
        public bool Enabled;
        public bool EnableDebug;
        public string SdkKey = string.Empty;

        internal bool IsDebugEnabled()
        {
            if (CustomDebug.Enabled)
            {
                return EnableDebug;
            }
            return false;
        }
    }
}
