/*
 * Stands in for the Java side of the Hive foundation plug-in (org.hive.foundation.Foundation and
 * org.hive.foundation.Log): storage folders under the engine's persistentDataPath. It holds the
 * encoded public key as given and has no decoder, so the decoded key is null.
 */
using System.IO;

namespace org.hive.foundation
{
    public static class Foundation
    {
        public static string SharedFileProviderAuthorities;
        public static string EncodedApplicationPublicKey;
        public static bool Started;
        public static int SettingsOpened;

        public static void setSharedFileProviderAuthorities(string authorities) { SharedFileProviderAuthorities = authorities; }
        public static void setEncodedApplicationPublicKey(string key) { EncodedApplicationPublicKey = key; }
        public static string getApplicationPublicKey() { return null; }
        public static void start() { Started = true; }
        public static string getInternalStoragePath() { return Folder("files"); }
        public static string getExternalStoragePath() { return Folder("external"); }
        public static void openApplicationSettings() { SettingsOpened++; }

        private static string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(UnityEngine.Application.persistentDataPath, name)).FullName;
        }
    }

    public static class Log
    {
        private static int _level;

        public static int getLevel() { return _level; }
        public static void setLevel(int level) { _level = level; }
    }
}
