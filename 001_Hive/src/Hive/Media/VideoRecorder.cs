/*
 * Drives frame capture from the camera on the same object. StartRecording creates a native
 * recorder and, if it starts, a render texture and an RGB24 texture of the configured size, then
 * redirects the camera into the render texture. Each AppendFrame renders the camera once, copies
 * the result into the readable texture and passes it on. StopRecording asks the recorder to finish
 * and runs Clear from its completion callback, while OnDestroy runs Clear directly. The camera is
 * kept disabled between frames so it renders only on request, and Clear enables it again.
 */
using UnityEngine;
using AOT;

namespace Hive.Media
{
    /// <summary>
    /// The main purpose of this class is collecting video frames from current
    /// camera render, and writting them to output video-file using specific API
    /// for each platform (native API).
    /// To use this class needs only attach it to main camera.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class VideoRecorder : MonoBehaviour
    {
        private Camera _frameSource = null;
        private NativeVideoRecorder _recorder = null;
        private RenderTexture _rt = null;
        private Texture2D _captureTexture = null;
        private Rect _captureRect = new Rect();

        /// <summary>
        /// Frame size in pixels is read at each StartRecording, so edits take effect from the next
        /// start.
        /// </summary>
        [SerializeField]
        private int _frameWidth = 512;
        [SerializeField]
        private int _frameHeight = 512;

        private Camera FrameSource
        {
            get
            {
                return _frameSource ?? (_frameSource = GetComponent<Camera>());
            }
        }

        /// <summary>
        /// Internal function to reset current object state to
        /// intial state.
        /// </summary>
        private void Clear()
        {
            // The camera is detached from the render texture before that texture is destroyed
            // below, and Clear enables the camera again, even after a failed start.
            FrameSource.targetTexture = null;
            FrameSource.enabled = true;

            if (_recorder != null)
            {
                _recorder.Dispose();
                _recorder = null;
            }

            if (_rt != null)
            {
                Destroy(_rt);
                _rt = null;
            }

            if (_captureTexture != null)
            {
                Destroy(_captureTexture);
                _captureTexture = null;
            }
        }

        private void OnDestroy()
        {
            Clear();
        }

        /// <summary>
        /// Is video-recording in progress or not.
        /// </summary>
        public bool InProgress
        {
            get
            {
                // False when no recorder exists, which is the case after Clear.
                return _recorder != null && _recorder.InProgress ? true : false;
            }
        }

        /// <summary>
        /// Starts video-recording.
        /// </summary>
        public bool StartRecording(string path = null)
        {
            if(InProgress)
            {
                return false;
            }

            // Initialize video-recording object
            _recorder = NativeVideoRecorder.Create(_frameWidth, _frameHeight);
            var started = _recorder.StartRecording(path);
            
            if(started)
            {
                _rt = new RenderTexture(_frameWidth, _frameHeight, 0);
                _rt.useMipMap = false;
                _captureTexture = new Texture2D(_frameWidth, _frameHeight, TextureFormat.RGB24, false);
                _captureRect = new Rect(0f, 0f, _frameWidth, _frameHeight);

                FrameSource.targetTexture = _rt;
            }
            else
            {
                // A failed start disposes the recorder at once, so InProgress reads false again.
                Clear();
            }

            return started;
        }

        /// <summary>
        /// Stops video-recording.
        /// </summary>
        public bool StopRecording(NativeVideoRecorder.StopRecordingCallback callback)
        {
            if (!InProgress)
            {
                return false;
            }

            // Clear runs before the caller's callback, so the callback sees the textures released
            // and InProgress false, and can start a new recording.
            return _recorder.StopRecording((string outputFilePath) => {
                Clear();
                if (callback != null)
                    callback(outputFilePath);
            });
        }

        /// <summary>
        /// Render new frame and add it to output video-file.
        /// During call of this function camera renders only one frame in internal buffer.
        /// </summary>
        /// <param name="framesCount">Specifies how many repeats of current frame recording in the video-file.</param>
        /// <param name="framesPerSecond">Specifies time-scale or how many frames require to produce 1 second of video.
        /// (For example, if framesPerSecond is 60 than must exists 60 frames to show 1 second of video)</param>
        public bool AppendFrame(int framesCount = 1, int framesPerSecond = 30)
        {
            if (!InProgress)
            {
                return false;
            }

            // ReadPixels reads from RenderTexture.active, so the render texture is made active for
            // the copy and the previous one is put back afterwards.
            var activeRT = RenderTexture.active;
            RenderTexture.active = _rt;
            FrameSource.enabled = true;

            // FrameSource must render once.
            bool rendered = true;
            try
            {
                FrameSource.Render();
            } catch
            {
                // Exception occurs if camera has unity's PostProcessing effect with "BlurEffect""
                // described in this issue:
                // https://forum.unity.com/threads/exception-in-postprocessing-blureffectrenderer.1080517/
                rendered = false;
            }

            if (rendered)
            {
                // ReadPixels fills the texture's CPU copy, which GetPixels32 in the recorder
                // reads, so no Apply is needed.
                _captureTexture.ReadPixels(_captureRect, 0, 0, false);
                rendered = _recorder.AppendFrame(_captureTexture, framesCount, framesPerSecond);
            }

            // These steps run whether rendering failed or not, leaving the camera disabled again.
            RenderTexture.active = activeRT;
            FrameSource.enabled = false;
            return rendered;
        }
    }
}
