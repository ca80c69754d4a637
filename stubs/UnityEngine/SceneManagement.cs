/* Stands in for Unity's UnityEngine.SceneManagement (Scene, SceneManager, LoadSceneMode): scenes built from the host's Scenes table. */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	internal sealed class SceneData
	{
		static int _nextHandle;
		internal readonly int Handle = ++_nextHandle;
		internal string Name;
		internal bool IsLoaded, Valid = true;
		internal readonly List<GameObject> Roots = new List<GameObject>();
		internal SceneData(string name, bool loaded) { Name = name; IsLoaded = loaded; }
	}

	public struct Scene : IEquatable<Scene>
	{
		internal readonly SceneData _data;
		internal Scene(SceneData data) { _data = data; }

		public string name => _data?.Name;
		public bool isLoaded => _data != null && _data.Valid && _data.IsLoaded;
		public bool IsValid() { return _data != null && _data.Valid; }
		public GameObject[] GetRootGameObjects() { return isLoaded ? _data.Roots.ToArray() : new GameObject[0]; }

		public bool Equals(Scene other) { return _data == other._data; }
		public override bool Equals(object obj) { return obj is Scene s && Equals(s); }
		public override int GetHashCode() { return _data == null ? 0 : _data.Handle; }
		public static bool operator ==(Scene a, Scene b) { return a._data == b._data; }
		public static bool operator !=(Scene a, Scene b) { return a._data != b._data; }
	}

	public static class SceneManager
	{
		internal static readonly List<SceneData> Scenes = new List<SceneData>();
		internal static SceneData AssetScene = new SceneData("", false) { Valid = false };
		internal static SceneData DontDestroyScene;
		static SceneData _active;
		internal static SceneData Building;
		static readonly List<Action> _pending = new List<Action>();

		static SceneManager() { Reset(); }

		internal static SceneData ActiveData => Building ?? _active;
		internal static IEnumerable<SceneData> Loaded => Scenes.Where(s => s.IsLoaded).Concat(new[] { DontDestroyScene });

		public static event Action<Scene> sceneUnloaded;

		public static int sceneCount => Scenes.Count;
		public static Scene GetSceneAt(int index) { return new Scene(Scenes[index]); }
		public static Scene GetActiveScene() { return new Scene(_active); }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded || scene._data == DontDestroyScene) return false;
			_active = scene._data;
			return true;
		}
		public static Scene GetSceneByName(string name) { return new Scene(Scenes.FirstOrDefault(s => s.Name == name)); }

		public static Scene CreateScene(string sceneName)
		{
			if (Scenes.Any(s => s.Name == sceneName)) throw new ArgumentException("A scene named '" + sceneName + "' already exists.");
			var data = new SceneData(sceneName, true);
			Scenes.Add(data);
			return new Scene(data);
		}

		public static void MergeScenes(Scene sourceScene, Scene destinationScene)
		{
			foreach (var root in sourceScene._data.Roots.ToList()) root.MoveToScene(destinationScene._data);
			Remove(sourceScene._data);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!EngineHost.Scenes.TryGetValue(sceneName, out var builder))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation();
			var data = new SceneData(sceneName, false);
			Scenes.Add(data);
			// Nothing loads until the host calls RunPending; that one call then unloads, builds
			// and activates the scene and completes the operation, where Unity loads over later
			// frames.
			_pending.Add(() =>
			{
				if (mode == LoadSceneMode.Single)
					foreach (var s in Scenes.Where(s => s != data && s.IsLoaded).ToList()) Unload(s);
				Building = data;
				try { builder(); }
				finally { Building = null; }
				data.IsLoaded = true;
				if (mode == LoadSceneMode.Single || _active == null) SetActiveScene(new Scene(data));
				op.Complete();
			});
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			if (!scene.IsValid() || scene._data == DontDestroyScene || Scenes.Count(s => s.IsLoaded) < 2 && scene.isLoaded) return null;
			var op = new AsyncOperation();
			_pending.Add(() => { if (scene._data.Valid) Unload(scene._data); op.Complete(); });
			return op;
		}

		static void Unload(SceneData data)
		{
			foreach (var root in data.Roots.ToList()) Engine.DestroyNow(root);
			Remove(data);
		}

		static void Remove(SceneData data)
		{
			bool wasLoaded = data.IsLoaded;
			data.Valid = false;
			data.IsLoaded = false;
			Scenes.Remove(data);
			if (_active == data) _active = Scenes.FirstOrDefault(s => s.IsLoaded);
			if (wasLoaded && sceneUnloaded != null) sceneUnloaded(new Scene(data));
		}

		internal static void RunPending()
		{
			var list = _pending.ToList();
			_pending.Clear();
			foreach (var a in list) a();
		}

		internal static void Reset()
		{
			Scenes.Clear();
			_pending.Clear();
			Building = null;
			sceneUnloaded = null;
			AssetScene = new SceneData("", false) { Valid = false };
			DontDestroyScene = new SceneData("DontDestroyOnLoad", true);
			_active = new SceneData("SampleScene", true);
			Scenes.Add(_active);
		}
	}
}
