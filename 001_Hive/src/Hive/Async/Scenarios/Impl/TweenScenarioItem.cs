/*
 * Items that tween values for an async scenario. Play starts a coroutine on HiveFoundation that,
 * each frame the item is Playing, adds the time manager's delta to the elapsed time, clamps it to
 * the duration and passes it to every simulator. When the duration is reached, the item stops
 * itself. Pausing only freezes the clock, since the coroutine keeps running but skips frames that
 * are not Playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hive.Simulators;
using Hive.TimeUtils;
using Hive.ValueProviders;
using UnityEngine;

namespace Hive.Async.Scenarios.Impl
{
    /// <summary>
    /// Scenario item that, when played, makes its simulators (so they start from the values of that moment)
    /// and runs them frame by frame to the end of the duration.
    /// </summary>
    public abstract class TweenScenarioItem : IAsyncScenarioItem
    {
        private readonly float _duration;
        private readonly Func<ISimulator[]> _createSimulators;
        private AsyncScenarioItemState _state = AsyncScenarioItemState.Initialized;
        private IEnumerator _coroutine;

        protected TweenScenarioItem(float duration, Func<ISimulator[]> createSimulators)
        {
            _duration = duration;
            _createSimulators = createSimulators;
        }

        public void Play()
        {
            if (_state != AsyncScenarioItemState.Initialized)
                return;

            _state = AsyncScenarioItemState.Playing;
            // The coroutine is kept so that Stop can end it early.
            HiveFoundation.Instance.StartCoroutine(_coroutine = TweenCoroutine(_createSimulators()));
        }

        public void Stop()
        {
            // Stop is also called by the coroutine when it finishes. Either way the item ends
            // Complete, and Play never restarts it because Play requires the Initialized state.
            if (null != _coroutine && null != HiveFoundation.Instance)
                HiveFoundation.Instance.StopCoroutine(_coroutine);
            _state = AsyncScenarioItemState.Complete;
        }

        public void SetPause(bool pause)
        {
            // The state only moves between Playing and Paused. Pausing an item that has not been
            // played, or that is already complete, has no effect.
            if (pause && _state == AsyncScenarioItemState.Playing)
                _state = AsyncScenarioItemState.Paused;
            else if (!pause && _state == AsyncScenarioItemState.Paused)
                _state = AsyncScenarioItemState.Playing;
        }

        public bool IsComplete()
        {
            return AsyncScenarioItemState.Complete == _state;
        }

        IEnumerator TweenCoroutine(ISimulator[] simulators)
        {
            var time = 0f;
            do
            {
                // With a positive duration, each pass waits one frame first. With a duration of
                // zero there is no wait: the loop runs once in the Play call, the simulators get
                // time 0, and the item completes at once.
                if (_duration > 0f)
                    yield return null;
                if (_state == AsyncScenarioItemState.Playing)
                {
                    // Clamping makes the last step land exactly on the duration. For example, with
                    // a duration of 0.25 and deltas of 0.1, the times are 0.1, 0.2 and then 0.25,
                    // after which the loop ends.
                    time = Mathf.Min(time + Singletons.UnitySingleton<BaseTimeManager>.Instance.GetDeltaTime(), _duration);
                    foreach (var simulator in simulators)
                        simulator.Simulate(time);
                }
            } while (time < _duration);

            Stop();
        }
    }

    public class FloatTweenScenarioItem : TweenScenarioItem
    {
        public FloatTweenScenarioItem(object obj, string valueKind, float endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To)
            : base(duration, () => new ISimulator[] { new FloatTweenSimulator(obj, valueKind, endValue, duration, function, endValueType) }) { }
    }

    /// <summary>
    /// Tweens x and y of each Vector2 provider as two float values.
    /// </summary>
    public class Vector2TweenScenarioItem : TweenScenarioItem
    {
        public Vector2TweenScenarioItem(object obj, string valueKind, Vector2 endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType = TweenEndValueType.To)
            : base(duration, () => {
                var xProviders = new List<IValueProvider<float>>();
                var yProviders = new List<IValueProvider<float>>();
                foreach (var provider in ValueProviderFactory.Instance.GetProviders<Vector2>(valueKind, obj))
                {
                    // p is copied so that each pair of proxies keeps its own provider.
                    var p = provider;
                    // Each setter writes a new Vector2 that keeps the current value of the other
                    // axis, so the x and y simulators can write one after the other without
                    // undoing each other.
                    xProviders.Add(new ProxyValueProvider<float>(() => p.Value.x, value => p.Value = new Vector2(value, p.Value.y)));
                    yProviders.Add(new ProxyValueProvider<float>(() => p.Value.y, value => p.Value = new Vector2(p.Value.x, value)));
                }
                return new ISimulator[] {
                    new FloatTweenSimulator(xProviders, endValue.x, duration, function, endValueType),
                    new FloatTweenSimulator(yProviders, endValue.y, duration, function, endValueType)
                };
            }) { }
    }
}
