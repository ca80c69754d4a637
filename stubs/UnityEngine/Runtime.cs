/* Stands in for Unity's runtime services: Time, Application, Screen, Input, Touch, PlayerPrefs, Resources, Debug, Random. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, A = 97 }
	public enum RuntimePlatform { Android = 11 }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			realtimeSinceStartup += dt;
			time += deltaTime;
		}

		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
	}

	public static class Application
	{
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static string persistentDataPath => EngineHost.PersistentDataPath;
		public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
		/// <summary>
		/// These three are fixed here, while Unity reports the actual network state, play mode and
		/// platform.
		/// </summary>
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isPlaying => true;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		/// <summary>
		/// Answers at once with no identifier, tracking off and an error, yet returns true; Unity
		/// passes the device's identifier where the platform supports one.
		/// </summary>
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
		{
			delegateMethod("", false, "Advertising identifier is not available");
			return true;
		}
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch[] touches => EngineHost.Touches.ToArray();
		/// <summary>
		/// Always false; Unity reports true for a key pressed during this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue = "") { return _values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static void DeleteAll() { _values.Clear(); }
		/// <summary>
		/// Does nothing: values stay in memory only, whereas Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!Cache.TryGetValue(path, out var asset) || !asset)
			{
				asset = null;
				if (EngineHost.Resources.TryGetValue(path, out var make))
				{
					var keep = SceneManager.Building;
					SceneManager.Building = SceneManager.AssetScene;
					try { asset = make(); }
					finally { SceneManager.Building = keep; }
				}
				if (asset != null) Cache[path] = asset;
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			if (asset != null) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			// A missing path asked for as a texture, material, font, clip, shader or sprite type
			// yields a new blank asset, cached under that path; Unity returns null instead.
			if (!IsArt(systemTypeInstance) || systemTypeInstance.IsAbstract || systemTypeInstance.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return Cache[path] = asset;
		}

		static bool IsArt(Type t)
		{
			for (; t != null; t = t.BaseType) if (Array.IndexOf(_art, t.Name) >= 0 && t.Namespace == "UnityEngine") return true;
			return false;
		}
		static readonly string[] _art = { "Texture", "Material", "Font", "AudioClip", "Shader", "Sprite" };

		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.FindAll(typeof(T), true).Cast<T>().ToArray(); }
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();
		/// <summary>
		/// NextDouble never gives 1, while Unity's value can be 1.
		/// </summary>
		public static float value => (float)_random.NextDouble();
		public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive); }
	}
}
