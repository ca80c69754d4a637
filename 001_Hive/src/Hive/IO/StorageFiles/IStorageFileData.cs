/*
 * Storage file data whose only member resets it to its defaults.
 */
namespace Hive.IO.StorageFiles
{
    public interface IStorageFileData
    {
        void ResetToDefault();
    }
}
