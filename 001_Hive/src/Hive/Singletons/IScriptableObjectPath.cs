/*
 * Supplies a folder and an object name for a scriptable object.
 */
namespace Hive.Singletons
{
    public interface IScriptableObjectPath
    {
        string GetFolder();
        string GetObjectName();
    }
} // namespace Hive.Singletons
