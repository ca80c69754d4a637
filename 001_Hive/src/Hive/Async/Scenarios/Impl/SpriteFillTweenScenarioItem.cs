/*
 * A float tween scenario item whose constructors all lead into the last overload, which passes the
 * target object, a value-kind key, the end value, the duration, a simulate function and the
 * end-value type to FloatTweenScenarioItem. The overloads differ only in how the easing is given:
 * an AnimationCurve is wrapped in a CurveSimulateFunction, an EaseFunction or EaseType is wrapped
 * in an EaseSimulateFunction, and the key defaults to "Float_FillAmount".
 */
using Hive.Simulators;
using UnityEngine;

namespace Hive.Async.Scenarios.Impl
{
    public class SpriteFillTweenScenarioItem : FloatTweenScenarioItem
    {
        /// <summary>
        /// With no duration given, the item gets duration 0 and the EaseType.EndValue ease taken
        /// from EaseFunctionPerformer.
        /// </summary>
        public SpriteFillTweenScenarioItem(object obj, float endValue, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, 0, new EaseSimulateFunction( EaseFunctionPerformer.Ease[EaseType.EndValue]), endValueType) { }
        public SpriteFillTweenScenarioItem(object obj, float endValue, float duration, AnimationCurve curve, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new CurveSimulateFunction(curve), endValueType) { }
        public SpriteFillTweenScenarioItem(object obj, float endValue, float duration, EaseFunction ease, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new EaseSimulateFunction(ease), endValueType) { }
        public SpriteFillTweenScenarioItem(object obj, float endValue, float duration, EaseType easeType, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, endValue, duration, new EaseSimulateFunction(EaseFunctionPerformer.Ease[easeType]), endValueType) { }
        public SpriteFillTweenScenarioItem(object obj, float endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To) : this(obj, "Float_FillAmount", endValue, duration, function, endValueType) { }
        public SpriteFillTweenScenarioItem(object obj, string valueKind, float endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To) : base(obj, valueKind, endValue, duration, function, endValueType) { }

    }
}
