/*
 * Alert button sets, result callback and results; Yes equals Ok at 1, so the two compare equal.
 */
namespace Hive.NativeDialogs
{
    public enum AlertDialogButtons { Ok, OkCancal, YesNo, YesNoCancel }
    public delegate void AlertDialogDelegate(AlertDialogResult result);
    public enum AlertDialogResult {None, Ok = 1, Yes = Ok, No = 2, Cancel = 3 }
}
