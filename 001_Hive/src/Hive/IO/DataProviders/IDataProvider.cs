/*
 * Marker of a data provider.
 */
namespace Hive.IO.DataProviders
{
    public interface IDataProvider
    {
    }
} // namespace Hive.IO.DataProviders
