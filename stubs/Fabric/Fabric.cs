/*
 * Stands in for Fabric's Unity SDK: Initialize starts the SDK (its crash reporting), recorded in
 * Started for the example and tests.
 */
namespace Fabric.Runtime
{
    public static class Fabric
    {
        public static bool Started;

        public static void Initialize()
        {
            Started = true;
        }
    }
}
