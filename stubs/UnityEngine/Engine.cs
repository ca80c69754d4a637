/* Stands in for Unity's native player loop: messages, components, cloning, destruction and coroutines (internal to the stand-in). */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static HashSet<Object> Objects = new HashSet<Object>();
		internal static List<Object> PendingDestroys = new List<Object>();
		internal static List<KeyValuePair<float, Object>> DelayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static List<Coroutine> Coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (_methods.TryGetValue((type, name + withArg), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (withArg ? 1 : 0) && !x.IsGenericMethodDefinition);
			return _methods[(type, name + withArg)] = m;
		}

		internal static object Send(Object target, string name, object arg, bool withArg = false)
		{
			var m = FindMethod(target.GetType(), name, withArg);
			if (m == null) return null;
			try
			{
				var result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator e && target is MonoBehaviour mb && name == "Start")
					return StartCoroutine(mb, e);
				return result;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }
		static bool IsBase(Type t) { return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(object) || t == null; }

		static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && IsStub(t);
		}
		static IEnumerable<FieldInfo> Fields(Type type, bool stubsAll)
		{
			for (var t = type; !IsBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (stubsAll && IsStub(t) ? !f.IsStatic && !typeof(Delegate).IsAssignableFrom(f.FieldType) : IsSerialized(f)) yield return f;
		}

		/* Serialized fields of list, array, string or [Serializable] class type start non-null, as the engine leaves them. */
		internal static void InitSerialized(object obj, int depth = 0)
		{
			if (depth > 7) return;
			foreach (var f in Fields(obj.GetType(), false))
			{
				if (f.GetValue(obj) != null || IsStub(f.DeclaringType)) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, "");
				else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType) f.SetValue(obj, Activator.CreateInstance(t));
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
				{
					var v = Activator.CreateInstance(t, true);
					InitSerialized(v, depth + 1);
					f.SetValue(obj, v);
				}
			}
		}

		static T Construct<T>(Type type, GameObject go) where T : Object
		{
			var c = (T)RuntimeHelpers.GetUninitializedObject(type);
			if (c is Component comp) comp._gameObject = go;
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { ctor.Invoke(c, null); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type, bool messages)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(go.transform)) return go.transform;
				var old = go.transform;
				var rt = Construct<Transform>(type, go);
				rt.CopyFrom(old);
				var p = old.parent;
				int index = p == null ? -1 : p._children.IndexOf(old);
				rt._children.AddRange(old._children);
				go.SetTransform(rt);
				if (p != null) { p._children[index] = rt; rt.SetParentRaw(p); }
				foreach (var c in rt._children) c.SetParentRaw(rt);
				old._destroyed = true;
				return rt;
			}
			if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null) return null;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t, messages);
			var comp = Construct<Component>(type, go);
			if (!IsStub(type)) InitSerialized(comp);
			go._components.Add(comp);
			if (messages && comp is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
			return comp;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb._awoken) { mb._awoken = true; Send(mb, "Awake", null); }
			if (mb._enabled && !mb._destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
		}

		internal static ScriptableObject CreateScriptable(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			if (!IsStub(type)) InitSerialized(so);
			Send(so, "Awake", null);
			Send(so, "OnEnable", null);
			return so;
		}

		static IEnumerable<GameObject> ActiveSubtree(GameObject go)
		{
			yield return go;
			foreach (var c in go.transform._children.ToArray())
				if (c.gameObject._activeSelf) foreach (var g in ActiveSubtree(c.gameObject)) yield return g;
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var g in ActiveSubtree(go).ToList())
				foreach (var mb in g._components.OfType<MonoBehaviour>().ToList())
				{
					if (mb._destroyed) continue;
					if (nowActive) Wake(mb);
					else
					{
						StopCoroutines(mb);
						if (mb._awoken && mb._enabled) Send(mb, "OnDisable", null);
					}
				}
		}

		static void StopCoroutines(MonoBehaviour mb) { foreach (var c in mb._coroutines.ToArray()) c.Stop(); }

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				// A game object in the asset scene is left as it is, with no message, while Unity
				// logs an error that destroying assets is not permitted.
				if (go._scene == SceneManager.AssetScene) return;
				foreach (var g in go.Tree(true).Reverse().ToList()) DestroyGameObject(g, go.activeInHierarchy && g.activeInHierarchy);
				var t = go.transform;
				if (t.parent != null) t.parent._children.Remove(t); else go._scene.Roots.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform, or a component on an asset, does nothing here and logs
				// nothing, while Unity logs an error in both cases.
				if (c is Transform || c.gameObject._scene == SceneManager.AssetScene) return;
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject._components.Remove(c);
			}
			else
			{
				if (obj is ScriptableObject) { Send(obj, "OnDisable", null); Send(obj, "OnDestroy", null); }
				obj._destroyed = true;
				Objects.Remove(obj);
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb);
				if (active && mb._awoken && mb._enabled) Send(mb, "OnDisable", null);
				if (mb._awoken) Send(mb, "OnDestroy", null);
			}
			c._destroyed = true;
		}

		static void DestroyGameObject(GameObject g, bool active)
		{
			foreach (var c in g._components.ToList()) DestroyComponent(c, active);
			g._destroyed = true;
			Objects.Remove(g);
		}

		internal static void DestroyPending()
		{
			while (PendingDestroys.Count > 0)
			{
				var list = PendingDestroys.ToList();
				PendingDestroys.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			return SceneManager.Loaded.SelectMany(s => s.Roots.ToList()).SelectMany(g => g.Tree(true));
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			var gos = includeInactive ? Objects.OfType<GameObject>().Where(g => !g._destroyed) : AllGameObjects().Where(g => g.activeInHierarchy);
			var comps = gos.SelectMany(g => g._components).Where(c => !c._destroyed && type.IsInstanceOfType(c));
			var others = Objects.Where(o => !o._destroyed && !(o is GameObject) && type.IsInstanceOfType(o));
			return typeof(Component).IsAssignableFrom(type) ? comps : gos.Where(type.IsInstanceOfType).Concat(others);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(CopyValue(e, map, depth));
				return copy;
			}
			var t = v.GetType();
			bool stub = IsStub(t);
			if (depth > 7 || !stub && !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t)) return v;
			var c = t.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, map, stub, depth + 1);
			return c;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool stubsAll, int depth)
		{
			foreach (var f in Fields(src.GetType(), stubsAll)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> at)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Construct<ScriptableObject>(so.GetType(), null);
				CopyFields(so, copy, new Dictionary<Object, Object>(), true, 0);
				copy.name = so.name + "(Clone)";
				Send(copy, "Awake", null);
				Send(copy, "OnEnable", null);
				return copy;
			}
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var asset = original.CloneObject();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<Object, Object>();
			var root = CloneTree(srcGo, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform && !(c is RectTransform))) CopyFields(c, pair.Value, map, true, 0);
			root.name = srcGo.name + "(Clone)";
			var t = root.transform;
			if (parent == null || worldSpace) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
			if (parent != null) t.SetParent(parent, worldSpace);
			if (at != null) { t.position = at.Item1; t.rotation = at.Item2; }
			if (srcGo._activeSelf) root.SetActive(true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go._activeSelf = false;
			map[src] = go;
			go.layer = src.layer;
			go.tag = src.tag;
			foreach (var c in src._components)
			{
				if (c._destroyed) continue;
				Component copy;
				if (c is Transform) copy = AddComponent(go, c.GetType(), false);
				else { copy = Construct<Component>(c.GetType(), go); go._components.Add(copy); }
				if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
				map[c] = copy;
			}
			go.transform.CopyFrom(src.transform);
			foreach (var child in src.transform._children)
			{
				var cg = CloneTree(child.gameObject, map);
				cg.transform.SetParent(go.transform, false);
				cg._activeSelf = child.gameObject._activeSelf;
			}
			return go;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			owner._coroutines.Add(co);
			Coroutines.Add(co);
			Step(co);
			return co;
		}

		/* Runs the coroutine on until it waits; nested enumerators run in place. */
		internal static void Step(Coroutine co)
		{
			co._lastFrame = Time.frameCount;
			while (!co._done)
			{
				if (co._stack.Count == 0) { co.Stop(); return; }
				var e = co._stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.Stop(); return; }
				if (!moved) { co._stack.Pop(); continue; }
				var y = e.Current;
				if (y is IEnumerator nested) { co._stack.Push(nested); continue; }
				co._wait = y;
				co._until = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			var w = co._wait;
			if (co._lastFrame == Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co._until;
			if (w is Coroutine c) return c._done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void RunCoroutines()
		{
			foreach (var co in Coroutines.ToList())
				if (!co._done && co._owner && Ready(co)) Step(co);
			Coroutines.RemoveAll(c => c._done);
		}
	}
}
