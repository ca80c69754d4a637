/*
 * Forwards analytics events to the Tapjoy plugin's Java class.
 */
namespace Hive.PellaVik
{
    public sealed class LLTapjoyManager
    {
        const string METHOD_LOG_EVENT = "LLTapjoyLogEvent";

        public static void LogEvent(string eventName)
        {
            LLAndroidJavaSingletone<LLTapjoyManager>.CallStatic(METHOD_LOG_EVENT, eventName);
        }
    }
}
