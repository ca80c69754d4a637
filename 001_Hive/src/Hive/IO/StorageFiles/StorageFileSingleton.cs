/*
 * One storage file's data per app run: loaded from its file on first use, or reset to its
 * defaults when there is none, and saved whenever the app pauses or quits. By default the file is
 * named after the type and lives in the internal storage.
 */
using Hive.IO.Storages;
using Hive.IO.Storages.PlatformFileSystem;

namespace Hive.IO.StorageFiles
{
    public abstract class StorageFileSingleton<T> : IStorageFileData where T : StorageFileSingleton<T>, new()
    {
        private static T _instance;
        private static HiveFoundation _foundation;

        public static T Instance
        {
            get
            {
                var foundation = HiveFoundation.Instance;

                if (_instance == null || _foundation != foundation)
                {
                    _foundation = foundation;
                    _instance = Load();

                    foundation.Pause += _instance.Save;
                    foundation.Quit += _instance.Save;
                }

                return _instance;
            }
        }

        private static T Load()
        {
            var result = new T();
            var fileDefinition = StorageManager.Resolve(result.GetFileDefinition());
            var loaded = StorageManager.FindStorage(fileDefinition).Load(fileDefinition) as T;

            if (loaded != null) return loaded;

            result.ResetToDefault();

            return result;
        }

        private void Save()
        {
            var fileDefinition = StorageManager.Resolve(GetFileDefinition());

            StorageManager.FindStorage(fileDefinition).Save(fileDefinition, this);
        }

        protected virtual IStorageFileDefinition GetFileDefinition()
        {
            return new PlatformFileSystemStorageFileDefinition(
                typeof(T).Name, typeof(T),
                FileSystemStorageScope.Internal,
                BackupMode.Disabled
                );
        }

        public abstract void ResetToDefault();
    }
}
