/*
 * Storage identified by Id, whose exists, load, save and delete calls each take a file definition.
 * Load returns object, and Save and Delete return bool.
 */
namespace Hive.IO.Storages
{
    public interface IStorage
    {
        string Id { get; }

        bool Exists(IStorageFileDefinition fileDefinition);

        object Load(IStorageFileDefinition fileDefinition);

        bool Save(IStorageFileDefinition fileDefinition, object data);

        bool Delete(IStorageFileDefinition fileDefinition);
    }
}
