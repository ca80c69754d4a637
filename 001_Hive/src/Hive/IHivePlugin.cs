/*
 * Contract for a plugin with a Name and a Run entry point.
 */
namespace Hive
{
    public interface IHivePlugin
    {
        string Name { get; }
        void Run();
    }
} // namespace Hive
