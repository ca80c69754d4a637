/*
 * Storages by id, the platform file system storage among them, and the file definitions that the
 * host registers in place of a file's own definition with the same file id. Each host build
 * replaces what the previous one registered.
 */
using System.Collections.Generic;
using Hive.IO.Storages.PlatformFileSystem;

namespace Hive.IO.Storages
{
    internal static class StorageManager
    {
        private static readonly Dictionary<string, IStorage> _storages = new Dictionary<string, IStorage>();
        private static readonly Dictionary<string, IStorageFileDefinition> _fileDefinitions = new Dictionary<string, IStorageFileDefinition>();

        static StorageManager()
        {
            Register(new IStorage[0], new IStorageFileDefinition[0]);
        }

        internal static void Register(IEnumerable<IStorage> storages, IEnumerable<IStorageFileDefinition> fileDefinitions)
        {
            _storages.Clear();
            _fileDefinitions.Clear();

            _storages[PlatformFileSystemStorage.StorageId] = new PlatformFileSystemStorage();

            foreach (var storage in storages)
            {
                _storages[storage.Id] = storage;
            }

            foreach (var fileDefinition in fileDefinitions)
            {
                _fileDefinitions[fileDefinition.FileId] = fileDefinition;
            }
        }

        internal static IStorageFileDefinition Resolve(IStorageFileDefinition fileDefinition)
        {
            IStorageFileDefinition result;

            return _fileDefinitions.TryGetValue(fileDefinition.FileId, out result) ? result : fileDefinition;
        }

        internal static IStorage FindStorage(IStorageFileDefinition fileDefinition)
        {
            IStorage result;

            return _storages.TryGetValue(fileDefinition.StorageId, out result) ? result : null;
        }
    }
} // namespace Hive.IO.Storages
