/* Stands in for the Unity player itself: the host entry that runs frames and feeds what a device would give. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<Touch> _touches = new List<Touch>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> _resources = new Dictionary<string, Func<Object>>();

		static EngineHost() { PersistentDataPath = NewTempPath(); }

		public static string PersistentDataPath { get; set; }
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static List<Touch> Touches => _touches;
		public static Dictionary<string, Action> Scenes => _scenes;
		public static Dictionary<string, Func<Object>> Resources => _resources;
		public static List<string> OpenedUrls { get; } = new List<string>();

		static string NewTempPath()
		{
			var path = Path.Combine(Path.GetTempPath(), "unity-host-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		public static void Reset()
		{
			foreach (var o in Engine.Objects.ToList()) o._destroyed = true;
			foreach (var g in SceneManager.Scenes.Concat(new[] { SceneManager.DontDestroyScene, SceneManager.AssetScene }).SelectMany(s => s.Roots).SelectMany(g => g.Tree(true)).ToList())
			{
				g._destroyed = true;
				foreach (var c in g._components) c._destroyed = true;
			}
			Engine.Objects.Clear();
			Engine.PendingDestroys.Clear();
			Engine.DelayedDestroys.Clear();
			Engine.Coroutines.Clear();
			UnityEngine.Resources.Cache.Clear();
			_scenes.Clear();
			_resources.Clear();
			_touches.Clear();
			PlayerPrefs.DeleteAll();
			Shader.ResetGlobals();
			GUIUtility.systemCopyBuffer = "";
			Time.Reset();
			Screen.width = 1080;
			Screen.height = 1920;
			Application.targetFrameRate = -1;
			Input.multiTouchEnabled = true;
			OpenedUrls.Clear();
			SystemLanguage = SystemLanguage.English;
			PersistentDataPath = NewTempPath();
			SceneManager.Reset();
		}

		/// <summary>
		/// Each frame sends only Start, Update and LateUpdate. Coroutines run after Update, and
		/// pending destroys run at the end. Unlike Unity, this loop runs no FixedUpdate, OnGUI or
		/// end-of-frame step.
		/// </summary>
		public static void RunFrame(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			SceneManager.RunPending();
			foreach (var d in Engine.DelayedDestroys.Where(d => d.Key <= Time.time).ToList())
			{
				Engine.DelayedDestroys.Remove(d);
				Object.Destroy(d.Value);
			}
			var behaviours = Behaviours();
			foreach (var b in behaviours)
				if (!b._started && b._awoken && b.isActiveAndEnabled && !b._destroyed) { b._started = true; Engine.Send(b, "Start", null); }
			foreach (var b in behaviours)
				if (b._started && b.isActiveAndEnabled && !b._destroyed) Engine.Send(b, "Update", null);
			Engine.RunCoroutines();
			foreach (var b in behaviours)
				if (b._started && b.isActiveAndEnabled && !b._destroyed) Engine.Send(b, "LateUpdate", null);
			Engine.DestroyPending();
			for (int i = _touches.Count - 1; i >= 0; i--)
			{
				var t = _touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { _touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				_touches[i] = t;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Engine.AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();
		}

		public static void RunFrames(int count, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < count; i++) RunFrame(deltaTime);
		}

		public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
		{
			RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / deltaTime - 1e-4)), deltaTime);
		}

		public static void Pause(bool paused)
		{
			foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Engine.Send(b, "OnApplicationPause", paused, true);
		}

		public static void Quit()
		{
			foreach (var b in Behaviours().Where(b => b.isActiveAndEnabled)) Engine.Send(b, "OnApplicationQuit", null);
			foreach (var g in SceneManager.Loaded.SelectMany(s => s.Roots).ToList()) Engine.DestroyNow(g);
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
