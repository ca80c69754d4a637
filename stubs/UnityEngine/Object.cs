/* Stands in for Unity's UnityEngine.Object: null once destroyed, Destroy at end of frame, Instantiate clones trees and assets. */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An object counts as alive until _destroyed is set, and == and the bool conversion treat a
	/// dead object as null. Destroy with no delay only marks the object pending and queues it in
	/// Engine.PendingDestroys, and a delay queues it by due time instead. Every object that is not
	/// a component, and each copy made by CloneObject, is registered in Engine.Objects.
	/// </summary>
	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int _nextId;
		internal bool _destroyed;
		internal bool _pendingDestroy;
		int _id = ++_nextId;

		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }

		public Object() { if (!(this is Component)) Engine.Objects.Add(this); }

		public int GetInstanceID() { return _id; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return other is Object o ? ReferenceEquals(this, o) : other == null && _destroyed; }
		public override string ToString() { return this ? name + " (" + GetType().FullName + ")" : "null"; }

		static bool Alive(Object o) { return (object)o != null && !o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null || a._destroyed || b._destroyed) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		/* Hook for assets: returns the copy Instantiate hands back (Mesh/Material override to copy their data). */
		protected internal virtual Object CloneObject()
		{
			var copy = (Object)MemberwiseClone();
			copy._id = ++_nextId;
			copy._pendingDestroy = false;
			Engine.Objects.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj || obj._pendingDestroy) return;
			if (t > 0f) { Engine.DelayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); return; }
			obj._pendingDestroy = true;
			Engine.PendingDestroys.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, unlike Unity, which refuses to destroy an asset
		/// unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (obj) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object is skipped silently here, whereas Unity logs a warning that only root
			// objects can be kept across loads.
			if (go && go.transform.parent == null) go.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type, false).ToArray(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, false, null); }
		public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Engine.Clone(original, parent, instantiateInWorldSpace, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, null, false, Tuple.Create(position, rotation)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Engine.Clone(original, parent, false, Tuple.Create(position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
	}
}
