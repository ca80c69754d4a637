/*
 * Names a stored file by FileId and pairs it with a StorageId.
 */
using Hive.ValueProviders;

namespace Hive.IO.Storages
{
    public interface IStorageFileDefinition
    {
        string FileId { get; }
        string StorageId { get; }
    }
}
