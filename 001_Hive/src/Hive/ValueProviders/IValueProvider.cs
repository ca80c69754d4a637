/*
 * Typed value holder that also exposes its value untyped through IValueObjProvider.
 */
namespace Hive.ValueProviders
{
    public interface IValueProvider<TValue>: IValueObjProvider
    {
        TValue Value { get; set; }
    }
}
