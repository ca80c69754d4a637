/*
 * Lets a component supply its storages and storage file definitions as sequences.
 */
using System.Collections.Generic;
using Hive.IO.Storages;

namespace Hive
{
    public interface IStorageDeclarator
    {
        IEnumerable<IStorage> GetStorages();
        IEnumerable<IStorageFileDefinition> GetStorageFileDefinitions();
    }
} // namespace Hive
