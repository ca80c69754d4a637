/*
 * Supplies the device identifier, which this code returns as null.
 */
namespace Hive.Helpers
{
    public static class DeviceHelper
    {
        public static string GetDeviceID()
        {
            return null;
        }
    }
}
