/*
 * Options for platform file storage: backup mode, storage scope and replica type. The zero value
 * of each enum is Disabled, None and Current respectively.
 */
namespace Hive.IO.Storages.PlatformFileSystem
{
    public enum BackupMode
    {
        Disabled = 0,
        KeepPreviousCopy,
    }

    public enum FileSystemStorageScope
    {
        None = 0,
        Internal,
        External,
        Native,
    }

    public enum FileReplicaType
    {
        Current = 0,
        Backup,
        Temp,
    }
} // namespace Hive.IO.Storages.PlatformFileSystem
