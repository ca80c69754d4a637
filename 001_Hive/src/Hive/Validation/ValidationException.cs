/*
 * Parameterless exception type that carries no message, inner exception or extra data.
 */
namespace Hive.Validation {
    using System;

    public class ValidationException : Exception {
        public ValidationException() {
        }
    }
}
