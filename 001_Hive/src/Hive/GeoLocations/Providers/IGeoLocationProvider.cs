/*
 * Geo provider made of a request URL and a parser that turns response text into a country code.
 */
namespace Hive.GeoLocations.Providers
{
    public interface IGeoLocationProvider
    {
        string RequestUrl { get; }
        string ParseCountryCode(string responseText);
    }
} // namespace Hive.GeoLocations.Providers
