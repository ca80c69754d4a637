/*
 * Facebook event callbacks: one takes only FBEventArgs, and the generic one also takes typed data.
 */
namespace Facebook.Unity
{
    public delegate void FBEventHandler(FBEventArgs args);
    public delegate void FBEventHandler<T>(FBEventArgs args, T data);
}
