/*
 * Holds a settable ITimeManager reference.
 */
namespace Hive.TimeUtils
{
    public interface ITimeDependent
    {
        ITimeManager TimeManager { get; set; }
    }
} // namespace Hive.TimeUtils
