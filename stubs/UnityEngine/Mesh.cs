/* Stands in for Unity's Mesh: vertex, index and colour data held in arrays; getters hand out copies, and setting triangles checks them against the vertices and recalculates the bounds, as the engine does. */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every array is copied on the way in and on the way out, so changes to an array returned by a
    /// getter reach the mesh only through a setter. Bounds are recomputed only when
    /// RecalculateBounds runs or when triangles are accepted, not when vertices change.
    /// </summary>
    public sealed class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        Vector3[] _normals = new Vector3[0];
        Vector4[] _tangents = new Vector4[0];
        Color[] _colors = new Color[0];
        Vector2[] _uv = new Vector2[0];
        int[] _triangles = new int[0];
        Bounds _bounds;
        internal Component _owner;

        public Mesh() { name = ""; }

        static T[] Copy<T>(IEnumerable<T> a) { return a == null ? new T[0] : a.ToArray(); }

        public int vertexCount { get { return _vertices.Length; } }
        public Vector3[] vertices { get { return Copy(_vertices); } set { _vertices = Copy(value); } }
        public Vector3[] normals { get { return Copy(_normals); } set { _normals = Copy(value); } }
        public Vector4[] tangents { get { return Copy(_tangents); } set { _tangents = Copy(value); } }
        public Color[] colors { get { return Copy(_colors); } set { _colors = Copy(value); } }
        public Vector2[] uv { get { return Copy(_uv); } set { _uv = Copy(value); } }
        public Bounds bounds { get { return _bounds; } }

        public int[] triangles { get { return Copy(_triangles); } set { SetTriangles(value, 0); } }

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices?.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals?.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors?.ToArray(); }
        /// <summary>
        /// UVs for any channel other than 0 are dropped here, whereas Unity also stores UVs for the
        /// other channels.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs?.ToArray(); }
        public void SetTriangles(List<int> inTriangles, int submesh) { SetTriangles(inTriangles?.ToArray(), submesh); }
        void SetTriangles(int[] inTriangles, int submesh)
        {
            int[] t = Copy(inTriangles);
            if (submesh != 0 || t.Length % 3 != 0 || t.Any(i => i < 0 || i >= _vertices.Length))
            {
                Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                return;
            }
            _triangles = t;
            RecalculateBounds();
        }

        public void MarkDynamic() { }

        public void Clear()
        {
            _vertices = new Vector3[0]; _normals = new Vector3[0]; _tangents = new Vector4[0];
            _colors = new Color[0]; _uv = new Vector2[0]; _triangles = new int[0];
            _bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            _bounds = new Bounds();
            if (_vertices.Length == 0) return;
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            _bounds.SetMinMax(min, max);
        }

        protected internal override Object CloneObject()
        {
            var m = (Mesh)base.CloneObject();
            m._owner = null;
            m._vertices = Copy(_vertices); m._normals = Copy(_normals); m._tangents = Copy(_tangents);
            m._colors = Copy(_colors); m._uv = Copy(_uv); m._triangles = Copy(_triangles);
            return m;
        }
    }
}
