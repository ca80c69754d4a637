/*
 * Tween spaces: Local starts at 1, so the value 0 has no name.
 */
namespace Hive.Simulators
{
    public enum TweenSpace
    {
        Local = 1,
        Global,
    }
} // namespace Hive.Simulators
