/*
 * A Vector2 tween scenario item whose constructors all lead into the last overload, which passes
 * the target object, a value-kind key, the end value, the duration, a simulate function and the
 * end-value type to Vector2TweenScenarioItem. The overloads differ only in how the easing is
 * given: an AnimationCurve is wrapped in a CurveSimulateFunction, an EaseFunction or EaseType is
 * wrapped in an EaseSimulateFunction, and the key defaults to "Vector2_LocalSize".
 */
using Hive.Simulators;
using UnityEngine;

namespace Hive.Async.Scenarios.Impl
{
    public class SizeTweenScenarioItem : Vector2TweenScenarioItem
    {
        /// <summary>
        /// With no duration given, the item gets duration 0 and the EaseType.EndValue ease taken
        /// from EaseFunctionPerformer.
        /// </summary>
        public SizeTweenScenarioItem(object obj, Vector2 endValue, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, 0, new EaseSimulateFunction( EaseFunctionPerformer.Ease[EaseType.EndValue]), endValueType) { }
        public SizeTweenScenarioItem(object obj, Vector2 endValue, float duration, AnimationCurve curve, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new CurveSimulateFunction(curve), endValueType) { }
        public SizeTweenScenarioItem(object obj, Vector2 endValue, float duration, EaseFunction ease, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new EaseSimulateFunction(ease), endValueType) { }
        public SizeTweenScenarioItem(object obj, Vector2 endValue, float duration, EaseType easeType, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new EaseSimulateFunction(EaseFunctionPerformer.Ease[easeType]), endValueType) { }
        public SizeTweenScenarioItem(object obj, Vector2 endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, "Vector2_LocalSize", endValue, duration, function, endValueType) { }
        public SizeTweenScenarioItem(object obj, string valueKind, Vector2 endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To) : base(obj, valueKind, endValue, duration, function, endValueType) { }

    }
}
