/*
 * Operation contract that reports completion only through IsComplete.
 */
namespace Hive.Async
{
    public interface IAsyncOperation
    {
        bool IsComplete();
    }
} // namespace Hive.Async
