/*
 * Names a file of the platform file system storage: its id, the type it holds, the folder scope
 * it lives in and whether a previous copy is kept.
 */
using System;

namespace Hive.IO.Storages.PlatformFileSystem
{
    public class PlatformFileSystemStorageFileDefinition : IStorageFileDefinition
    {
        public PlatformFileSystemStorageFileDefinition(string fileId, Type type, FileSystemStorageScope scope, BackupMode backup)
        {
            FileId = fileId;
            Type = type;
            Scope = scope;
            Backup = backup;
        }

        public string FileId { get; private set; }

        public string StorageId
        {
            get { return PlatformFileSystemStorage.StorageId; }
        }

        public Type Type { get; private set; }

        public FileSystemStorageScope Scope { get; private set; }

        public BackupMode Backup { get; private set; }
    }
} // namespace Hive.IO.Storages.PlatformFileSystem
