/*
 * Untyped value holder whose value is read and written as object.
 */
namespace Hive.ValueProviders
{
    public interface IValueObjProvider
    {
        object ValueObj { get; set; }
    }
} // namespace Hive.ValueProviders
