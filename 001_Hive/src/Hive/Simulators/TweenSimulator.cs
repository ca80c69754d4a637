using System.Collections.Generic;
using Hive.Simulators;
using Hive.ValueProviders;

namespace Hive.Behaviours
{
    /// <summary>
    /// Base of the simulators that tween the values of providers over a duration by a simulate function.
    /// </summary>
    public abstract class TweenSimulator<TValue> : ISimulator
    {
        protected readonly IList<IValueProvider<TValue>> _providers;
        protected readonly EaseFunction _function;
        protected readonly float _duration;

        protected TweenSimulator(IList<IValueProvider<TValue>> providers, ISimulateFunction function, float duration)
        {
            _providers = providers;
            _function = function.Invoke;
            _duration = duration;
        }

        public abstract void Simulate(float time);
    }
} // namespace Hive.Behaviours
