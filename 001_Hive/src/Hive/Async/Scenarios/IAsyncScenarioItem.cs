/*
 * Async operation that can also be played, paused or resumed via SetPause, and stopped.
 */
namespace Hive.Async.Scenarios
{
    public interface IAsyncScenarioItem: IAsyncOperation
    {
        void Play();
        void SetPause(bool state);
        void Stop();
    }
} // namespace Hive.Async.Scenarios
