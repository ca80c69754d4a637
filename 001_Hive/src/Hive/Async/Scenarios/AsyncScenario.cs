using System.Collections;

namespace Hive.Async.Scenarios
{
    /// <summary>
    /// Plays its items one after another, each when the one before it is complete.
    /// </summary>
    public class AsyncScenario
    {
        private readonly IAsyncScenarioItem[] _items;

        public AsyncScenario(params IAsyncScenarioItem[] items)
        {
            _items = items;
        }

        public void Play()
        {
            HiveFoundation.Instance.StartCoroutine(PlayCoroutine());
        }

        IEnumerator PlayCoroutine()
        {
            foreach (var item in _items)
            {
                item.Play();
                while (!item.IsComplete())
                    yield return null;
            }
        }
    }
} // namespace Hive.Async.Scenarios
