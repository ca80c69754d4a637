/*
 * Merges the PolygonMesh components found under this object into one mesh and removes their
 * objects, so a single renderer draws them all. Bake flattens the children, concatenates their
 * vertices, re-based triangle indices and per-vertex colors, can pack each triangle's index and
 * incenter into the normals, and keeps the arrays in serialized fields. Awake later rebuilds the
 * mesh from those stored arrays through SetMeshStuff. Init has to run first on either path so the
 * renderer, filter and mesh exist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hive.Geometry
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    [RequireComponent(typeof(MeshFilter))]
    public class MeshBaker : MonoBehaviour
    {
        private MeshRenderer _meshRenderer;
        private MeshFilter _meshFilter;

        [SerializeField, HideInInspector]
        private Mesh _mesh;
        [SerializeField, HideInInspector]
        private Material _material;
        [SerializeField, HideInInspector]
        private Vector3[] _vertices;
        [SerializeField, HideInInspector]
        private int[] _triangles;
        [SerializeField, HideInInspector]
        private Color[] _colors;
        [SerializeField, HideInInspector]
        private Vector3[] _normals;


        /// <summary>
        /// Components are fetched lazily; the mesh is created once, cleared on every call and
        /// assigned to the filter.
        /// </summary>
        private void Init()
        {
            if (_meshRenderer == null)
            {
                _meshRenderer = GetComponent<MeshRenderer>();
            }
            if (_meshFilter == null)
            {
                _meshFilter = GetComponent<MeshFilter>();
            }
            if (_mesh == null)
            {
                _mesh = new Mesh();
            }

            _mesh.Clear();
            _meshFilter.mesh = _mesh;
        }

        public void Bake(bool placeIncenters)
        {
            Init();

            var polygons = GetComponentsInChildren<PolygonMesh>();

            if (polygons == null || polygons.Length == 0)
            {
                Debug.Log("MeshBaker: No PolygonMeses in childrens!");
                return;
            }

            // The first polygon's material is used for the whole baked mesh.
            _material = polygons[0].Material;
            _meshRenderer.sharedMaterial = _material;

            var vertices = new List<Vector3>();
            var normals = new List<Vector3>();
            var triangles = new List<int>();
            var colors = new List<Color>();

            // Every polygon is reparented directly under this object before any is destroyed, so
            // destroying one polygon's object cannot take with it a nested polygon still waiting
            // in the array.
            for (int i = 0; i < polygons.Length; i++)
            {
                polygons[i].transform.parent = transform;
            }

            for (int i = 0; i < polygons.Length; i++)
            {
                var polygon = polygons[i];
                var pVertices = polygon.Vertices;
                var pTriangles = polygon.Triangles;
                // This polygon's indices are shifted by the vertex count already collected; a
                // second triangle after a first one gets 3, 4, 5.
                var trOffset = vertices.Count;
                vertices.AddRange(pVertices);

                for (int t = 0; t < pTriangles.Length; t++)
                {
                    triangles.Add(pTriangles[t] + trOffset);
                }

                for (int v = 0; v < pVertices.Length; v++)
                {
                    colors.Add(polygon.Color);
                }

                // A triangle stores (polygon index + 1, incenter x, incenter y) as the normal of
                // each of its three vertices; the offset of one means a zero x never marks a baked
                // triangle.
                if (placeIncenters && pVertices.Length == 3)
                {
                    var incenter = GeometryHelper.ComputeTriangleIncenter(new List<Vector3>(pVertices));
                    var meta = new Vector3(i + 1, incenter.x, incenter.y);
                    for (int v = 0; v < 3; v++)
                    {
                        normals.Add(meta);
                    }
                }

                DestroyImmediate(polygon.gameObject);
            }

            _vertices = vertices.ToArray();
            // If incenters were off or any polygon was not a triangle, the counts differ and every
            // normal falls back to zero.
            _normals = normals.Count == vertices.Count ? normals.ToArray() : new Vector3[vertices.Count];
            _triangles = triangles.ToArray();
            _colors = colors.ToArray();

            SetMeshStuff();
        }

        /// <summary>
        /// On load the serialized arrays are pushed back into the mesh, and probes and shadows are
        /// switched off on the renderer.
        /// </summary>
        private void Awake()
        {
            Init();

            _meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
            _meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            _meshRenderer.receiveShadows = false;
            _meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;

            if (_vertices != null && _vertices.Length > 0)
            {
                SetMeshStuff();
            }
        }

        private void SetMeshStuff()
        {
            _mesh.vertices = _vertices;
            _mesh.normals = _normals;
            _mesh.triangles = _triangles;
            _mesh.colors = _colors;

            // Every vertex gets a zero UV.
            var uvs = new List<Vector2>(_vertices.Length);

            for (int i = 0; i < _vertices.Length; i++)
            {
                uvs.Add(Vector2.zero);
            }

            _mesh.SetUVs(0, uvs);

            _mesh.RecalculateBounds();
        }

        private void OnDestroy()
        {
            // Destroy is not allowed outside play mode, so the editor path uses DestroyImmediate.
            if (UnityEngine.Application.isPlaying)
            {
                Destroy(_mesh);
            }
            else
            {
                DestroyImmediate(_mesh);
            }
        }
    }
}
