/*
 * AppsFlyer settings. Enabled defaults to true, and DevKey and EnableDebug are used by
 * initialization.
 */
using System;

namespace Hive.PellaVik
{
    [Serializable]
    public class LLAppsflyerSettings
    {
        public bool EnableDebug;
        public bool Enabled = true;
        public string AppId = String.Empty;
        public string DevKey = String.Empty;
    }
}
