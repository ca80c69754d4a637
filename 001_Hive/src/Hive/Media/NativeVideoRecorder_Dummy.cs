/*
 * Supplies a recorder whose three hooks do nothing and report failure, so StartRecording on it
 * always returns false and no frame or stop request ever reaches a back end.
 */
namespace Hive.Media
{
    /// <summary>
    /// Do nothing implementation of NativeVideoRecorder.
    /// </summary>
    class NativeVideoRecorder_Dummy : NativeVideoRecorder
    {
        public NativeVideoRecorder_Dummy(int frameWidth, int frameHeight)
            : base(frameWidth, frameHeight)
        {
            
        }

        /// <summary>
        /// Returning false keeps InProgress false in the base class.
        /// </summary>
        protected override bool StartRecordingImpl(string outputFilePath)
        {
            // Do nothing.
            return false;
        }

        protected override bool StopRecordingImpl(StopRecordingCallback callback)
        {
            // Do nothing.
            return false;
        }
        
        protected override bool AppendFrameImpl(byte[] frameData, int framesCount, int framesPerSecond)
        {
            // Do nothing.
            return false;
        }
    }
}
