/*
 * Scenario item states: Undefined is 0, then Initialized through Complete are 1 to 4.
 */
namespace Hive.Async.Scenarios
{
    public enum AsyncScenarioItemState
    {
        Undefined = 0,
        Initialized,
        Playing,
        Paused,
        Complete,
    }
}
