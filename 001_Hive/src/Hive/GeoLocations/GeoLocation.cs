/*
 * The player's country code, taken from the device's region and cached once known; a refresh
 * reads it again when forced or when nothing is cached yet, and completes at once.
 */
using System.Globalization;
using Hive.Async;

namespace Hive.GeoLocations
{
    public class GeoLocation
    {
        private class CompletedOperation : IAsyncOperation
        {
            public bool IsComplete()
            {
                return true;
            }
        }

        private static GeoLocation _instance;

        public static GeoLocation Instance
        {
            get { return _instance ?? (_instance = new GeoLocation()); }
        }

        public string CachedCountryCode { get; private set; }

        public IAsyncOperation RefreshCountryCode(bool force)
        {
            if (force || string.IsNullOrEmpty(CachedCountryCode))
            {
                CachedCountryCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            }
            return new CompletedOperation();
        }
    }
} // namespace Hive.GeoLocations
