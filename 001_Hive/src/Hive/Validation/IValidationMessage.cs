/*
 * Validation message that pairs a ValidationResult with its text.
 */
namespace Hive.Validation
{
    public interface IValidationMessage
    {
        ValidationResult ValidationResult { get; }
        string Text { get; }
    }
}
