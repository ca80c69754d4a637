/*
 * Scenario item that runs one action. Because Play marks it complete before it returns, an
 * AsyncScenario moves on to the next item in the same frame.
 */
using System;

namespace Hive.Async.Scenarios.Impl
{
    /// <summary>
    /// Scenario item that calls its action when played and is complete at once.
    /// </summary>
    public class ActionScenarioItem : IAsyncScenarioItem
    {
        private readonly Action _action;
        private AsyncScenarioItemState _state = AsyncScenarioItemState.Initialized;

        public ActionScenarioItem(Action action)
        {
            _action = action;
        }

        public void Play()
        {
            // Only the first Play runs the action; a later Play, or a Play after Stop, does
            // nothing.
            if (_state != AsyncScenarioItemState.Initialized)
                return;

            // The state is set before the action runs, so an action that throws or plays this item
            // again does not run it twice.
            _state = AsyncScenarioItemState.Complete;
            if (_action != null) _action();
        }

        public void SetPause(bool pause)
        {
        }

        public void Stop()
        {
            _state = AsyncScenarioItemState.Complete;
        }

        public bool IsComplete()
        {
            return AsyncScenarioItemState.Complete == _state;
        }
    }
}
