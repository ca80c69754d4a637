using UnityEngine;

namespace Hive.Simulators
{
    /// <summary>
    /// Simulate function that follows an animation curve over the duration, as the easings do: start plus change times the curve.
    /// </summary>
    public class CurveSimulateFunction : ISimulateFunction
    {
        private readonly AnimationCurve _curve;

        public CurveSimulateFunction(AnimationCurve curve)
        {
            _curve = curve;
        }

        public float Invoke(float time, float startValue, float endValue, float duration)
        {
            return startValue + endValue * _curve.Evaluate(time / duration);
        }
    }
} // namespace Hive.Simulators
