namespace Hive.Simulators
{
    /// <summary>
    /// Simulate function that calls an easing function.
    /// </summary>
    public class EaseSimulateFunction : ISimulateFunction
    {
        private readonly EaseFunction _ease;

        public EaseSimulateFunction(EaseFunction ease)
        {
            _ease = ease;
        }

        public float Invoke(float time, float startValue, float endValue, float duration)
        {
            return _ease(time, startValue, endValue, duration);
        }
    }
} // namespace Hive.Simulators
