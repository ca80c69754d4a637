/* Stands in for Unity's UnityEngine.GameObject: components, active state, scene membership. */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Components, active state and scene sit in fields the engine loop reads and writes directly.
	/// Unlike Unity, tag accepts any string instead of throwing for an undefined tag, and Find
	/// compares the whole name only, with no lookup of '/' paths through the hierarchy.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal SceneData _scene;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_scene = SceneManager.ActiveData;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			_scene.Roots.Add(this);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && !_destroyed && (_transform.parent == null ? _scene != SceneManager.AssetScene : _transform.parent.gameObject.activeInHierarchy);
		public Scene scene => _scene == SceneManager.AssetScene ? default(Scene) : new Scene(_scene);
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		internal void SetTransform(Transform t) { _components[_components.IndexOf(_transform)] = t; _transform = t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, true); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return _components.Where(c => !c._destroyed).OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var c in _transform._children.ToArray())
				foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }

		internal void MoveToScene(SceneData scene)
		{
			if (_transform.parent == null) { _scene.Roots.Remove(this); scene.Roots.Add(this); }
			foreach (var g in Tree(true)) g._scene = scene;
		}

		public static GameObject Find(string name)
		{
			return Engine.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}
}
