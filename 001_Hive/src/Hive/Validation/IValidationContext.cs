/*
 * Validation context that holds a message list and an overall result and accepts new messages
 * through AddMessage.
 */
using System.Collections.Generic;

namespace Hive.Validation
{
    public interface IValidationContext
    {
        List<IValidationMessage> Messages { get; }
        ValidationResult ValidationResult { get; }
        void AddMessage(IValidationMessage msg);
    }
} // namespace Hive.Validation
