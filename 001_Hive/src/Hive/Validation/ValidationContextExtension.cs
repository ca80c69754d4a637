/*
 * Writes each message of a validation context to the Unity console as a log, warning or error,
 * chosen by the message's result and tagged with rich-text markup.
 */
using UnityEngine;

namespace Hive.Validation {
    public static class ValidationContextExtension {
        public static void PrintToUnityLog(this IValidationContext context) {
            // A null message list produces no output, and a null entry inside the list is skipped
            // by the helper.
            if (context.Messages == null) {
                return;
            }
            foreach (var valMsg in context.Messages) {
                printValidationMessageToUnityLog(valMsg);
            }
        }

        private static void printValidationMessageToUnityLog(IValidationMessage message) {
            if (message == null) {
                return;
            }

            // FatalError and any other value not matched above share the error output used for
            // Error and differ only in the prefix text.
            switch (message.ValidationResult) {
                case ValidationResult.Passed:
                    Debug.LogFormat("<b>Validation Message!</b> {0}", message.Text);
                    break;
                case ValidationResult.Warning:
                    Debug.LogWarningFormat("<b><color=#FFDC00>Validation Warning!</color></b> {0}", message.Text);
                    break;
                case ValidationResult.Error:
                    Debug.LogErrorFormat("<b><color=#A21818>Validation Error!</color></b> {0}", message.Text);
                    break;
                case ValidationResult.FatalError:
                default:
                    Debug.LogErrorFormat("<b><color=#A21818>Validation Fatal Error!</color></b> {0}", message.Text);
                    break;
            }
        }
    }
}
