/*
 * Photo library permission callback and status; Undefined 0 comes before Authorized and Denied.
 */
namespace Hive.NativeDialogs
{
    public delegate void PhotoLibraryPermissionDelegate(PhotoLibraryPermissionStatus result);

    public enum PhotoLibraryPermissionStatus
    {
        Undefined = 0,
        Authorized,
        Denied,
    }
}
