/*
 * Defines the base recorder that turns Unity textures into packed RGB frames and hands them to a
 * platform back end through three abstract hooks. Callers go StartRecording, then any number of
 * AppendFrame calls, then StopRecording. Each public method checks disposal and the in-progress
 * flag before calling its hook, so the hooks only run in a valid state. The frame buffer is
 * allocated on each start and reused for every appended frame. Create picks the implementation,
 * and Dispose or the finalizer ends the object's life.
 */
using System;
using UnityEngine;

namespace Hive.Media
{
    /// <summary>
    /// The main purpose of this class is catching video frames with native API
    /// and writting them on video-file.
    /// </summary>
    public abstract class NativeVideoRecorder : IDisposable
    {
        /// <summary>
        /// Receives the output file path once the back end has finished the video.
        /// </summary>
        public delegate void StopRecordingCallback(string outputFilePath);

        private bool _disposed = false;
        private int _frameWidth = 0;
        private int _frameHeight = 0;

        // Protected (to use from delived classes)
        protected byte[] _frameData = null;

        /// <summary>
        /// Creates object to capture video frames to the output video-file.
        /// </summary>
        public NativeVideoRecorder(int frameWidth, int frameHeight)
        {
            _frameWidth = frameWidth;
            _frameHeight = frameHeight;

            InProgress = false;
        }

        /// <summary>
        /// Factory method to create proper NativeVideoRecorder implemetation
        /// </summary>
        public static NativeVideoRecorder Create(int frameWidth, int frameHeight)
        {
            // Always returns the do-nothing recorder, whose start hook reports failure, so
            // StartRecording on it returns false and InProgress stays false.
            return new NativeVideoRecorder_Dummy(frameWidth, frameHeight);
        }

        /// <summary>
        /// Destructor (calls from garbage collector). Don't rely on this method
        /// to free resources (use <see cref="Dispose(bool)"/> instead).
        /// </summary>
        ~NativeVideoRecorder()
        {
            // Runs only when Dispose was not called, since Dispose suppresses finalization;
            // passing false tells overrides the call comes from the finalizer.
            Dispose(false);
        }

        /// <summary>
        /// Disposes object. Direct call of this method is preffered method
        /// to free resources.
        /// </summary>
        /// <code>
        /// using(var videoRecorder = NativeVideoRecorder.Create(256, 256))
        /// {
        ///    // Do something.
        /// }
        /// </code>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes object. Automatic call from freeing resources (disposing
        /// = true) or internal calls from garbage collector (disposing = false).
        /// Virtual method. This method should be overridden in derived classes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Overrides must call this base version, or Disposed stays false and the public
            // methods keep running after disposal.
            _disposed = true;
        }

        /// <summary>
        /// Is current video-recording object was disposed or not.
        /// </summary>
        public bool Disposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Width of video-frame in pixels. Must be constant value during all life of
        /// video-recording object.
        /// </summary>
        public int FrameWidth
        {
            get { return _frameWidth; }
        }

        /// <summary>
        /// Height of video-frame in pixels. Must be constant value during all life of
        /// video-recording object.
        /// </summary>
        public int FrameHeight
        {
            get { return _frameHeight; }
        }


        /// <summary>
        /// Is video-recording in-progress or not.
        /// </summary>
        public bool InProgress
        {
            get;
            private set;
        }

        private string GetDefaultPath()
        {
            return System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "vcr_temp.mp4");
        }

        /// <summary>
        /// Starts video-recording.
        /// </summary>
        public bool StartRecording(string outputFilePath = null)
        {
            if(_disposed)
            {
                throw new ObjectDisposedException("NativeVideoRecorder");
            }

            if(InProgress)
            {
                // A second start while recording is refused without touching the buffer or the
                // back end.
                return false;
            }

            // Create pixels data for one video-frame
            _frameData = new byte[_frameWidth * _frameHeight * 3];

            // A null or empty path falls back to vcr_temp.mp4 under
            // Application.persistentDataPath.
            if (string.IsNullOrEmpty(outputFilePath))
            {
                outputFilePath = GetDefaultPath();
            }

            // Initialize recording through native API
            InProgress = StartRecordingImpl(outputFilePath);
            // InProgress mirrors the hook's result, so a failed native start leaves the recorder
            // idle and ready for another attempt.
            return InProgress;
        }

        /// <summary>
        /// Stops video-recording in progress.
        /// </summary>
        public bool StopRecording(StopRecordingCallback callback)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("NativeVideoRecorder");
            }

            if (!InProgress)
            {
                return false;
            }

            // The flag is cleared before the native stop, so frames are refused from here on even
            // if the stop hook returns false.
            InProgress = false;
            return StopRecordingImpl(callback);
        }

        /// <summary>
        /// Appends new video-frame in output video-file.
        /// </summary>
        public bool AppendFrame(Texture2D tex, int framesCount, int framesPerSecond = 30)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("NativeVideoRecorder");
            }

            if (!InProgress)
            {
                return false;
            }

            // GetPixels32 lists rows bottom to top, and the texture must hold at least FrameWidth
            // times FrameHeight pixels or the index runs past the array.
            var c32 = tex.GetPixels32();
            int frameIndex = 0;
            // Walking rows from the last down to the first writes the top row first and drops
            // alpha, three bytes per pixel. For a 2 by 2 frame, bytes 0 to 2 come from c32[2],
            // bytes 3 to 5 from c32[3], then c32[0] and c32[1].
            for(int j = _frameHeight-1; j >= 0; --j)
            {
                for(int i = 0; i < _frameWidth; ++i)
                {
                    var c = c32[j * _frameWidth + i];
                    _frameData[frameIndex++] = c.r;
                    _frameData[frameIndex++] = c.g;
                    _frameData[frameIndex++] = c.b;
                }
            }

            return AppendFrameImpl(_frameData, framesCount, framesPerSecond);
        }


        // Abstract (to implement from delived classes)
        protected abstract bool StartRecordingImpl(string outputFilePath);
        protected abstract bool StopRecordingImpl(StopRecordingCallback callback);
        protected abstract bool AppendFrameImpl(byte[] frameData, int framesCount, int framesPerSecond);


    }
}
