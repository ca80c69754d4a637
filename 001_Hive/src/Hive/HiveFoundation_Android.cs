/*
 * Forwards start-up, the log level, storage paths and the settings screen to static methods of a
 * Java class through AndroidJavaClass. The class handle is created in Awake, so StartImpl and the
 * members that use it need Awake to have run first.
 */
using UnityEngine;


namespace Hive
{
    internal class HiveFoundation_Android : HiveFoundation
    {
        private AndroidJavaClass _foundationClass = null;

        protected override void Awake()
        {
            base.Awake();

            _foundationClass = new AndroidJavaClass("org.hive.foundation.Foundation");
        }

        protected override void StartImpl()
        {
            // Order on the Java side is provider authorities, then the optional public key, then
            // start.
            var profile = AppProfile.GooglePlay;

            _foundationClass.CallStatic("setSharedFileProviderAuthorities", profile.GetSharedFilesProviderAuthorities());

            string encodedApplicationPublicKey = profile.EncodedApplicationPublicKey;

            if (!string.IsNullOrEmpty(encodedApplicationPublicKey))
            {
                _foundationClass.CallStatic("setEncodedApplicationPublicKey", encodedApplicationPublicKey);

                // The key is read back from Java after the encoded form is set. When the encoded
                // key is empty, this step is skipped and ApplicationPublicKey is left untouched.
                profile.ApplicationPublicKey = _foundationClass.CallStatic<string>("getApplicationPublicKey");
            }

            _foundationClass.CallStatic("start");
        }

        public override LogLevel LogLevel
        {
            get
            {
                // Each get and set opens its own handle to a separate Java log class and disposes
                // it, and the int level maps to LogLevel by numeric value.
                using (var log = new AndroidJavaClass("org.hive.foundation.Log"))
                {
                    return (LogLevel)log.CallStatic<int>("getLevel");
                }
            }

            set
            {
                using (var log = new AndroidJavaClass("org.hive.foundation.Log"))
                {
                    log.CallStatic("setLevel", (int)value);
                }
            }
        }

        public override string InternalStoragePath
        {
            get
            {
                return _foundationClass.CallStatic<string>("getInternalStoragePath");
            }
        }

        public override string ExternalStoragePath
        {
            get
            {
                return _foundationClass.CallStatic<string>("getExternalStoragePath");
            }
        }

        protected override void ShowApplicationSettingsImpl()
        {
            _foundationClass.CallStatic("openApplicationSettings");
        }

    }
}
