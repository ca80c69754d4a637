namespace Hive.Simulators
{
    /// <summary>
    /// Easing function
    /// </summary>
    public delegate float EaseFunction(float curTime, float startValue, float endValue, float duration);
} // namespace Hive.Simulators
