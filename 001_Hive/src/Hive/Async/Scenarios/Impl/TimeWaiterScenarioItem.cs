/*
 * A scenario item that waits out a duration measured with TimeManager delta times. Play starts a
 * coroutine on HiveFoundation that takes away delta time each frame while the state is Playing,
 * and it calls Stop when no time is left. The state moves from Initialized to Playing through
 * Play, between Playing and Paused through SetPause, and to Complete through Stop or the end of
 * the timer.
 */
using System.Collections;
using Hive.TimeUtils;
using UnityEngine;


namespace Hive.Async.Scenarios.Impl
{
    public class TimeWaiterScenarioItem : IAsyncScenarioItem
    {
        private AsyncScenarioItemState _state;
        private float _duration;

        public TimeWaiterScenarioItem(float waiterDuration, ITimeManager timeManager = null)
        {
            _duration = waiterDuration;
            // A null time manager falls back to the BaseTimeManager Unity singleton.
            TimeManager = timeManager??Singletons.UnitySingleton<BaseTimeManager>.Instance;
            _state = AsyncScenarioItemState.Initialized;
        }

        public ITimeManager TimeManager { get; set; }

        public void Play()
        {
            // Play works only from Initialized, so a playing, paused or completed item cannot be
            // started again.
            if (_state != AsyncScenarioItemState.Initialized)
                return;

            _state = AsyncScenarioItemState.Playing;
            HiveFoundation.Instance.StartCoroutine(_coroutine = TimerCoroutine());
        }

        public void Stop()
        {
            // Stop may also be called before Play; then no coroutine exists and only the state
            // changes.
            if (null != _coroutine)
            {
                if(null != HiveFoundation.Instance)
                    HiveFoundation.Instance.StopCoroutine(_coroutine);
            }
            _state = AsyncScenarioItemState.Complete;
        }

        public void SetPause(bool pause)
        {
            if (pause)
            {
                if (_state == AsyncScenarioItemState.Playing)
                    _state = AsyncScenarioItemState.Paused;
            }
            else
            {
                if (_state == AsyncScenarioItemState.Paused)
                    _state = AsyncScenarioItemState.Playing;
            }
        }

        public bool IsComplete()
        {
            return AsyncScenarioItemState.Complete == _state;
        }

        IEnumerator _coroutine;
        IEnumerator TimerCoroutine()
        {
            var localTimeout = _duration;

            // A duration of 0 or less skips the loop and completes on the coroutine's first step.
            while (localTimeout > 0)
            {
                yield return null;
                // Frames that pass while the item is paused do not reduce the remaining time.
                if (_state == AsyncScenarioItemState.Playing)
                    localTimeout -= TimeManager.GetDeltaTime();
            }

            Stop();
        }
    }
}
