/*
 * Share dialog options, callback and results; Default equals None at 0, and Cancel is result 0.
 */
using UnityEngine;

namespace Hive.NativeDialogs
{
    public enum ShareDialogOptions
    {
        None = 0,
        ExcludeLocalServices = 1,
        ExcludeNetworkServices = 2,

        Default = None,
    }

    public delegate void ShareDialogDelegate(ShareDialogResult result);
    public enum ShareDialogResult {Cancel, Shared, Failed }
}
