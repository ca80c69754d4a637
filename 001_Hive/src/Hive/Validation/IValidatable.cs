/*
 * Object that is validated against a given IValidationContext.
 */
namespace Hive.Validation
{
    public interface IValidatable
    {
        void Validate(IValidationContext context);
    }
} // namespace Hive.Validation
