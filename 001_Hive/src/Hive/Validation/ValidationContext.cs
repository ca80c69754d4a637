/*
 * Collects validation messages and keeps ValidationResult at the highest enum value seen so far,
 * starting from Passed; null messages are ignored.
 */
namespace Hive.Validation {
    using System.Collections.Generic;

    public class ValidationContext : IValidationContext {
        public List<IValidationMessage> Messages { get; protected set; }
        public ValidationResult ValidationResult { get; protected set; }

        public ValidationContext() {
            Messages = new List<IValidationMessage>();
            ValidationResult = ValidationResult.Passed;
        }

        public void AddMessage(IValidationMessage msg)
        {
            if (msg == null)
            {
                return;
            }
            // The result is only ever raised, so a lower-valued message added after a higher one
            // leaves it unchanged.
            if (msg.ValidationResult > ValidationResult)
            {
                ValidationResult = msg.ValidationResult;
            }
            Messages.Add(msg);
        }
    }
}
