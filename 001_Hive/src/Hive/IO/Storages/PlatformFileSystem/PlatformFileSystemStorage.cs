/*
 * Storage of JSON files in the foundation's folders. A save is written to a temp replica first
 * and then moved over the current one, whose previous copy is kept as the backup replica when the
 * definition asks for it; a load falls back to the backup when the current replica is missing or
 * unreadable.
 */
using System;
using System.IO;
using Hive.IO.DataProviders;
using Hive.Serializers;

namespace Hive.IO.Storages.PlatformFileSystem
{
    /// <summary>
    /// Every public method casts its IStorageFileDefinition to
    /// PlatformFileSystemStorageFileDefinition, so a definition of another kind makes the cast
    /// throw InvalidCastException before any file is touched.
    /// </summary>
    internal class PlatformFileSystemStorage : IStorage
    {
        public const string StorageId = "PlatformFileSystem";

        private readonly CommonFileSystemDataProvider _dataProvider = new CommonFileSystemDataProvider();
        private readonly NewtonsoftJsonSerializer _serializer = new NewtonsoftJsonSerializer();

        public string Id
        {
            get { return StorageId; }
        }

        /// <summary>
        /// The scope picks the folder, and any scope besides Internal and External falls back to
        /// Unity's persistent data path; for FileId "profile" the current replica is
        /// "profile.json", Backup gives "profile.json.backup" and Temp gives "profile.json.temp".
        /// </summary>
        private static string GetPath(PlatformFileSystemStorageFileDefinition definition, FileReplicaType replica)
        {
            string folder;
            switch (definition.Scope)
            {
                case FileSystemStorageScope.Internal:
                    folder = HiveFoundation.Instance.InternalStoragePath;
                    break;
                case FileSystemStorageScope.External:
                    folder = HiveFoundation.Instance.ExternalStoragePath;
                    break;
                default:
                    folder = UnityEngine.Application.persistentDataPath;
                    break;
            }

            string path = Path.Combine(folder, definition.FileId + ".json");

            return replica == FileReplicaType.Current ? path : path + "." + replica.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// True when either replica is present, so a file whose current copy is gone but whose
        /// backup remains still counts as existing.
        /// </summary>
        public bool Exists(IStorageFileDefinition fileDefinition)
        {
            var definition = (PlatformFileSystemStorageFileDefinition)fileDefinition;

            return _dataProvider.FileExists(GetPath(definition, FileReplicaType.Current))
                || _dataProvider.FileExists(GetPath(definition, FileReplicaType.Backup));
        }

        public object Load(IStorageFileDefinition fileDefinition)
        {
            var definition = (PlatformFileSystemStorageFileDefinition)fileDefinition;

            // The backup is tried whenever the current replica returns null: when it is missing,
            // when reading or deserializing it throws, or when it deserializes to null.
            return Load(definition, FileReplicaType.Current) ?? Load(definition, FileReplicaType.Backup);
        }

        private object Load(PlatformFileSystemStorageFileDefinition definition, FileReplicaType replica)
        {
            string path = GetPath(definition, replica);

            // A missing replica returns null without logging; only failures while opening or
            // deserializing an existing replica are logged.
            if (!_dataProvider.FileExists(path)) return null;

            try
            {
                using (Stream stream = _dataProvider.OpenFile(path))
                {
                    return _serializer.Deserialize(stream, definition.Type);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                return null;
            }
        }

        public bool Save(IStorageFileDefinition fileDefinition, object data)
        {
            var definition = (PlatformFileSystemStorageFileDefinition)fileDefinition;
            string path = GetPath(definition, FileReplicaType.Current);
            string tempPath = GetPath(definition, FileReplicaType.Temp);

            // The data is fully written to the temp replica before the current one is moved, so an
            // exception while serializing leaves the current and backup replicas as they were.
            try
            {
                using (Stream stream = _dataProvider.CreateFile(tempPath))
                {
                    _serializer.Serialize(stream, data);
                }

                // The previous copy is moved to the backup replica only in KeepPreviousCopy mode
                // and only if a current replica exists; in any other mode it is not moved aside.
                if (definition.Backup == BackupMode.KeepPreviousCopy && _dataProvider.FileExists(path))
                {
                    _dataProvider.MoveFile(path, GetPath(definition, FileReplicaType.Backup));
                }

                // This runs last, after any backup move, so the new data becomes the current
                // replica only once it is completely written.
                _dataProvider.MoveFile(tempPath, path);

                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                return false;
            }
        }

        public bool Delete(IStorageFileDefinition fileDefinition)
        {
            var definition = (PlatformFileSystemStorageFileDefinition)fileDefinition;
            // Existence is checked before anything is deleted, so the result reports whether
            // either replica was there; only the current and backup replicas are deleted, and the
            // temp path is not touched.
            bool existed = Exists(definition);

            _dataProvider.DeleteFile(GetPath(definition, FileReplicaType.Current));
            _dataProvider.DeleteFile(GetPath(definition, FileReplicaType.Backup));

            return existed;
        }
    }
} // namespace Hive.IO.Storages.PlatformFileSystem
