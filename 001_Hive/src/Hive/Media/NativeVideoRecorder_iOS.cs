/*
 * Binds the recorder hooks to native functions linked into the app binary through the __Internal
 * library name. Each instance owns one native object, created in the constructor and destroyed on
 * dispose. The stop callback is passed through a static field because the native side can only
 * call back into a static method marked MonoPInvokeCallback.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Hive.Media
{
    /// <summary>
    /// Native implementation of NativeVideoRecorder for iOs.
    /// </summary>
    class NativeVideoRecorder_iOS : NativeVideoRecorder
    {
        private static StopRecordingCallback _callback = null;

        [DllImport("__Internal")]
        private static extern IntPtr hiveVideoRecorder_create(int frameWidth, int frameHeight);
        
        [DllImport("__Internal")]
        private static extern void hiveVideoRecorder_destroy(IntPtr ptr);

        [DllImport("__Internal")]
        private static extern bool hiveVideoRecorder_startRecording(IntPtr ptr, string outputFilePath);

        [DllImport("__Internal")]
        private static extern bool hiveVideoRecorder_stopRecording(IntPtr ptr, StopRecordingCallback callback);

        [DllImport("__Internal")]
        private static extern bool hiveVideoRecorder_addFrame(IntPtr ptr, byte[] pixelsData, int framesNumber, int timeScale);

        [DllImport("__Internal")]
        private static extern bool hiveVideoRecorder_appendFrame(IntPtr ptr, byte[] pixelsData, int framesCount, int timeScale);

        /// <summary>
        /// Zero means no native object; every hook passes this pointer as the first argument.
        /// </summary>
        private IntPtr _nativePtr = IntPtr.Zero;

        /// <summary>
        /// Creates iOS-native object of video recording.
        /// </summary>
        public NativeVideoRecorder_iOS(int frameWidth, int frameHeight)
            : base(frameWidth, frameHeight)
        {
            _nativePtr = hiveVideoRecorder_create(frameWidth, frameHeight);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs for both Dispose and the finalizer because the native object is unmanaged;
            // zeroing the pointer makes a second call skip the destroy.
            if (_nativePtr != IntPtr.Zero)
            {
                hiveVideoRecorder_destroy(_nativePtr);
                _nativePtr = IntPtr.Zero;
            }
            
            base.Dispose(disposing);
        }

        protected override bool StartRecordingImpl(string outputFilePath)
        {
            return hiveVideoRecorder_startRecording(_nativePtr, outputFilePath);
        }

        protected override bool StopRecordingImpl(StopRecordingCallback callback)
        {
            // Held here until the native side calls OnStopRecording.
            _callback = callback;
            return hiveVideoRecorder_stopRecording(_nativePtr, OnStopRecording);
        }
        
        protected override bool AppendFrameImpl(byte[] frameData, int framesCount, int framesPerSecond)
        {
            return hiveVideoRecorder_appendFrame(_nativePtr, frameData, framesCount, framesPerSecond);
        }
        
        [AOT.MonoPInvokeCallback(typeof(NativeVideoRecorder.StopRecordingCallback))]
        private static void OnStopRecording(string outputFilePath)
        {
            // The field is cleared before the call, so a repeated native call or a stop started
            // inside the callback does not rerun the old callback.
            if (_callback == null)
                return;

            var callback = _callback;
            _callback = null;
            callback(outputFilePath);
        }
    }
}
