/* Stands in for Unity's Bounds: an axis-aligned box given by centre and extents. */
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        Vector3 _center, _extents;

        public Vector3 center { get { return _center; } }
        public Vector3 size { get { return _extents * 2f; } }

        public void SetMinMax(Vector3 min, Vector3 max) { _extents = (max - min) * 0.5f; _center = min + _extents; }
        public override string ToString() { return string.Format("Center: {0}, Extents: {1}", _center, _extents); }
    }
}
