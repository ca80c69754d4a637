/* Stands in for Unity's UnityEngine.Transform, RectTransform and RectTransformUtility: hierarchy with local/world position, rotation and scale. */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		Transform _parent;
		Vector3 _localPosition, _localScale = Vector3.one;
		Quaternion _localRotation = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
		public Vector3 localScale { get => _localScale; set => _localScale = value; }
		public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
			set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var m = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
				return _parent == null ? m : _parent.localToWorldMatrix * m;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			return Vector3.Scale(Inv(_localScale), Quaternion.Inverse(_localRotation) * (p - _localPosition));
		}
		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z); }

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { _localRotation = _localRotation * Quaternion.Euler(x, y, z); }

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			var go = gameObject;
			if (_parent != null) _parent._children.Remove(this); else go._scene.Roots.Remove(go);
			_parent = p;
			if (p != null)
			{
				p._children.Add(this);
				foreach (var g in go.Tree(true)) g._scene = p.gameObject._scene;
			}
			else go._scene.Roots.Add(go);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				_localScale = Vector3.Scale(scale, Inv(ps));
			}
			if (wasActive != go.activeInHierarchy) Engine.ActiveChanged(go, !wasActive);
		}

		internal void SetParentRaw(Transform p) { _parent = p; }
		internal void CopyFrom(Transform t) { _localPosition = t._localPosition; _localRotation = t._localRotation; _localScale = t._localScale; }
	}

	public class RectTransform : Transform
	{
		Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f), _pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchorMin { get => _anchorMin; set => _anchorMin = value; }
		public Vector2 anchorMax { get => _anchorMax; set => _anchorMax = value; }
		public Vector2 pivot { get => _pivot; set => _pivot = value; }

		Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);
		Vector2 AnchorRef
		{
			get { var r = ParentRect; var a = _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot); return new Vector2(r.x + a.x * r.width, r.y + a.y * r.height); }
		}
		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				var size = sizeDelta + Vector2.Scale(_anchorMax - _anchorMin, new Vector2(pr.width, pr.height));
				return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
			}
		}
		public Vector2 anchoredPosition
		{
			get { var a = AnchorRef; return new Vector2(localPosition.x - a.x, localPosition.y - a.y); }
			set { var a = AnchorRef; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
		}
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(sizeDelta, _pivot);
			set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - _pivot); }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - _pivot);
			set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, _pivot); }
		}
	}

	public static class RectTransformUtility
	{
		// The screen point seen through the camera (none for an overlay canvas), in the rect's own space.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Always returns true and, with a camera, takes the world point of screenPoint at
			// depth 0 rather than where the camera's ray meets the rect's plane; Unity intersects
			// that ray with the plane and returns false when it misses.
			localPoint = rect.InverseTransformPoint(cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint);
			return true;
		}
	}
}
