/*
 * Supplies a prefab path string through GetPrefabPath.
 */
namespace Hive.Singletons
{
    public interface IPrefabPath
    {
        string GetPrefabPath();
    }
} // namespace Hive.Singletons
