/*
 * Stands in for Unity's online services, none of which leave this machine: Unity Analytics
 * (Analytics.CustomEvent and AnalyticsEvent.Custom record each event in Analytics.Events),
 * RemoteSettings (no remote values, so each key answers its default), UnityWebRequest and WWW
 * (a file:// address is read from disk, any other fails at once with a connection error), and
 * AOT.MonoPInvokeCallbackAttribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        /// <summary>
        /// Always the default, and Updated is never raised; Unity returns the value last fetched
        /// from the server.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return defaultValue; }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes != null ? Encoding.UTF8.GetString(bytes) : string.Empty; } }
        public override bool keepWaiting { get { return false; } }

        /// <summary>
        /// Reads the whole response in the constructor, so it is done before the first yield;
        /// Unity's WWW downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            string err;
            bytes = Networking.UnityWebRequest.Fetch(url, out err);
            error = err;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler { public byte[] data { get; protected set; } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data != null ? Encoding.UTF8.GetString(data) : null; } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbPOST = "POST";

        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) { _headers[name] = value; }

        /// <summary>
        /// Runs synchronously and returns an already completed operation; the method, headers and
        /// upload data are never used, while Unity sends them and finishes later.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string err;
            var data = Fetch(url, out err);
            error = err;
            if (downloadHandler != null) downloadHandler.data = data;
            isDone = true;
            var operation = new UnityWebRequestAsyncOperation();
            operation.Complete();
            return operation;
        }

        internal static byte[] Fetch(string url, out string error)
        {
            error = null;
            var uri = new Uri(url);
            if (!uri.IsFile)
            {
                error = "Cannot connect to destination host";
                return null;
            }
            try
            {
                return File.ReadAllBytes(uri.LocalPath);
            }
            catch (IOException e)
            {
                error = e.Message;
                return null;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent(eventName, eventData);
        }
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
