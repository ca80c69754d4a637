/*
 * Time source that returns delta time and fixed delta time as floats.
 */
namespace Hive.TimeUtils
{
    public interface ITimeManager
    {
        float GetDeltaTime();
        float GetFixedDeltaTime();
    }
} // namespace Hive.TimeUtils
