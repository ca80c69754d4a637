/*
 * Facebook result codes: Ok to Busy are 0 to 3, and the errors run from UnknownError at 100 to
 * AccessTokenExpiredError at 103.
 */
namespace Facebook.Unity
{
    public enum FBResultCode
    {
        Ok = 0,
        Cancelled,
        Failed,
        Busy,

        UnknownError = 100,
        FormatError,
        AuthenticationError,
        AccessTokenExpiredError,
    }
}
