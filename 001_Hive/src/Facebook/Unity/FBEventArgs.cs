/*
 * What a Facebook event callback hands over: the result code of the call.
 */
namespace Facebook.Unity
{
    public class FBEventArgs : System.EventArgs
    {
        public FBResultCode ResultCode { get; private set; }

        public FBEventArgs(FBResultCode resultCode)
        {
            ResultCode = resultCode;
        }
    }
}
