/*
 * Draws one flat polygon from a serialized outline: setting Vertices triangulates it, and the mesh
 * and material are rebuilt lazily from dirty flags. Depending on ColorMode the color goes either
 * into vertex colors or onto a private copy of a shared material. Setters and OnValidate only
 * raise flags, UpdateView (called from Update) clears them through UpdateMesh and UpdateMaterial,
 * and Awake forces both once. The component owns its mesh and, in Material mode, its material
 * copy, and destroys them on a mode change or on destroy.
 */
using System;
using UnityEngine;

namespace Hive.Geometry
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class PolygonMesh : MonoBehaviour
    {
        /// <summary>
        /// Bit flags so mesh and material rebuilds can be requested apart or together.
        /// </summary>
        [Flags]
        private enum DirtyFlags : byte
        {
            None = 0,
            UpdateMesh = 1 << 0,
            UpdateMaterial = 1 << 1,
        }

        [SerializeField]
        private Color _color = Color.white;

        public Material Material;

        [SerializeField, HideInInspector]
        private Vector3[] _vertices;

        [SerializeField, HideInInspector]
        private int[] _triangles;

        [SerializeField, HideInInspector]
        private PolygonColorMode _colorMode;

        /// <summary>
        /// Leaving Material mode destroys the owned copy; Material is cleared in every case so
        /// UpdateMaterial loads the right one for the new mode, and the mesh is flagged too because
        /// vertex colors depend on the mode.
        /// </summary>
        public PolygonColorMode ColorMode 
        {
            get
            {
                return _colorMode;
            }
            set
            {
                if (_colorMode == value) return;

                if (_colorMode == PolygonColorMode.Material)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        Destroy(Material);
                    }
                    else
                    {
                        DestroyImmediate(Material);
                    }
                }
                Material = null;

                _colorMode = value;
                _dirty |= DirtyFlags.UpdateMaterial;
                _dirty |= DirtyFlags.UpdateMesh;
            }
        }

        private Mesh _mesh;
        private MeshFilter _meshFilter;
        private MeshRenderer _meshRenderer;
        private DirtyFlags _dirty;


        public MeshFilter Filter
        {
            get
            {
                if (_meshFilter == null)
                {
                    _meshFilter = GetComponent<MeshFilter>();
                }
                return _meshFilter;
            }
        }

        public MeshRenderer Renderer
        {
            get
            {
                if (_meshRenderer == null)
                {
                    _meshRenderer = GetComponent<MeshRenderer>();
                }
                return _meshRenderer;
            }
        }

        /// <summary>
        /// Forced updates build mesh and material once even though no flag is set yet.
        /// </summary>
        private void Awake()
        {
            var renderer = Renderer;
            renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            renderer.receiveShadows = false;
            renderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;

            UpdateMesh(true);
            UpdateMaterial(true);
        }

        private void Update()
        {
            UpdateView();
        }

        private void OnDestroy()
        {
            if (_mesh != null)
            {
                if (UnityEngine.Application.isPlaying)
                {
                    Destroy(_mesh);
                }
                else
                {
                    DestroyImmediate(_mesh);
                }
                _mesh = null;
            }
            if (Material != null && _colorMode == PolygonColorMode.Material)
            {
                if (UnityEngine.Application.isPlaying)
                {
                    Destroy(Material);
                }
                else
                {
                    DestroyImmediate(Material);
                }
                Material = null;
            }
        }

        /// <summary>
        /// Inspector edits flag only the part that carries the color in the current mode.
        /// </summary>
        private void OnValidate()
        {
            if (ColorMode == PolygonColorMode.Material)
            {
                _dirty |= DirtyFlags.UpdateMaterial;
            }
            else
            {
                _dirty |= DirtyFlags.UpdateMesh;
            }
        }

        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;

                if (_colorMode == PolygonColorMode.Material)
                {
                    _dirty |= DirtyFlags.UpdateMaterial;
                }
                else
                {
                    _dirty |= DirtyFlags.UpdateMesh;
                }
            }
        }

        /// <summary>
        /// Returns a copy, or null when unset, so callers cannot change the stored outline; setting
        /// recomputes the triangles with Triangulator and flags the mesh.
        /// </summary>
        public Vector3[] Vertices
        {
            get
            {
                if (_vertices == null)
                {
                    return null;
                }
                var v = new Vector3[_vertices.Length];
                Array.Copy(_vertices, v, _vertices.Length);
                return v;
            }
            set
            {
                _vertices = value;
                _triangles = Triangulator.Triangulate(_vertices, 0);
                _dirty |= DirtyFlags.UpdateMesh;
            }
        }

        /// <summary>
        /// Also a copy; null when no vertices are stored.
        /// </summary>
        public int[] Triangles
        {
            get
            {
                if (_vertices == null)
                {
                    return null;
                }
                var t = new int[_triangles.Length];
                Array.Copy(_triangles, t, _triangles.Length);
                return t;
            }
        }

        /// <summary>
        /// Reads the mesh bounds, so the mesh must already be built, as Awake does.
        /// </summary>
        public Vector3 Size { get { return _mesh.bounds.size; } }

        public void UpdateView()
        {
            // Each update method checks its own flag, so only what is flagged gets rebuilt.
            if (_dirty != DirtyFlags.None)
            {
                UpdateMesh();
                UpdateMaterial();
            }
        }

        public void UpdateMesh(bool force = false)
        {
            // Runs only when its flag is set or force is true, and clears the flag at the end.
            if (!force && (_dirty & DirtyFlags.UpdateMesh) == 0) return;

            if (_mesh == null)
            {
                // Created once, marked dynamic for repeated rebuilds and kept out of scene saves.
                _mesh = new Mesh();
                _mesh.MarkDynamic();
                _mesh.hideFlags = HideFlags.DontSave;
            }

            // Clearing first drops the old triangles, so new vertices can be assigned even when
            // the old indices exceed their count.
            _mesh.Clear();
            _mesh.vertices = _vertices;
            _mesh.normals = new Vector3[0];
            _mesh.tangents = new Vector4[0];
            // Vertex colors are written only in MeshColors mode; otherwise the cleared mesh has
            // none.
            if (_vertices != null && _colorMode == PolygonColorMode.MeshColors)
            {
                var colors = new Color[_vertices.Length];
                for (int i = 0; i < _vertices.Length; i++)
                {
                    colors[i] = _color;
                }
                _mesh.colors = colors;
            }

            // One zero UV per vertex.
            _mesh.uv = _vertices == null ? null : new Vector2[_vertices.Length];
            _mesh.triangles = _triangles;

            _mesh.RecalculateBounds();

            // The filter is reassigned only when it points at another mesh.
            if (Filter.sharedMesh != _mesh)
            {
                Filter.sharedMesh = _mesh;
            }

            _dirty &= ~DirtyFlags.UpdateMesh;
        }

        public void UpdateMaterial(bool force = false)
        {
            if (!force && (_dirty & DirtyFlags.UpdateMaterial) == 0) return;

            // The shared material comes from Resources; in Material mode it is cloned so setting
            // its color does not recolor every polygon using the shared one.
            if (Material == null)
            {
                Material = Resources.Load<Material>("Materials/PolygonMesh");
                if (_colorMode == PolygonColorMode.Material)
                {
                    Material = new Material(Material);
                    Material.hideFlags = HideFlags.DontSave;
                }
            }
            if (ColorMode == PolygonColorMode.Material)
            {
                Material.color = _color;
            }
            // The renderer is reassigned only when it differs.
            if (Renderer.sharedMaterial != Material)
            {
                Renderer.sharedMaterial = Material;
            }

            _dirty &= ~DirtyFlags.UpdateMaterial;
        }
    }
}
