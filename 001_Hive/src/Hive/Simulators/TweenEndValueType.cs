/*
 * Tween end value modes To, Shift and On, numbered 0 to 2.
 */
namespace Hive.Simulators
{
    public enum TweenEndValueType
    {
        To,
        Shift,
        On,
    }
} // namespace Hive.Simulators
