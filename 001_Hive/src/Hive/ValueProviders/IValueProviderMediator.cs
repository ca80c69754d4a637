/*
 * Returns the untyped value provider for a given object.
 */
namespace Hive.ValueProviders
{
    public interface IValueProviderMediator
    {
        IValueObjProvider GetProvider(object obj);
    }
}
