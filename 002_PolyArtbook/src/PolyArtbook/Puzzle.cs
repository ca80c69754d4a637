/*
 * Holds the full puzzle picture mesh and the fill state of each piece. Postprocess rescales the
 * mesh and splits its vertices into pieces by the index stored in each vertex normal's x. It
 * records incenters and font sizes, hands one PolygonData per piece to a callback and builds the
 * WireframeView overlay of outlines and numbers. Fill progress lives in a float array pushed to
 * the material's _Filled property, and InvokeWave animates the material's _Progress outward from a
 * piece's incenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hive.Geometry;
using UnityEngine;

namespace PolyArtbook
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class Puzzle : MonoBehaviour
    {
        /// <summary>
        /// Diagonal of the reference puzzle size, the value _Progress reaches at the end of a wave.
        /// </summary>
        private static float WAVE_MAX = Mathf.Sqrt(Mathf.Pow(Gameplay.PUZZLE_REF_SIZE.x, 2) + Mathf.Pow(Gameplay.PUZZLE_REF_SIZE.y, 2));

        public const float MAX_SCALE = 4;

        [Header("Wireframe")]
        public WireframeView Wireframe;

        private Mesh _mesh;
        private Material _material;

        private List<Vector2> _incenters;
        private float[] _progress;

        private Coroutine _wave;

        /// <summary>
        /// Indices are 1-based and clamped: with 50 pieces, 0 returns the first incenter and 1000
        /// the last. Returns Vector2.zero before Postprocess has filled the list.
        /// </summary>
        public Vector2 GetIncenter(int idx)
        {
            if (_incenters == null || _incenters.Count == 0)
            {
                return Vector2.zero;
            }
            idx = Help.Clamp(idx - 1, 0, _incenters.Count - 1);
            return _incenters[idx];
        }

		public Vector2 GetWorldIncenter(int idx)
		{
            if (_incenters == null || _incenters.Count == 0)
            {
                return Vector2.zero;
            }
			idx = Help.Clamp(idx - 1, 0, _incenters.Count - 1);
            // The local incenter is scaled component-wise by lossyScale and passed, with the world
            // position, to Help.Translate.
            return Help.Translate(_incenters [idx] * transform.lossyScale, (Vector2)transform.position);
		}

        /// <summary>
        /// Both values live on the material instance, so reads return what the shader last
        /// received.
        /// </summary>
        private float _waveProgress
        {
            get { return _material.GetFloat("_Progress"); }
            set { _material.SetFloat("_Progress", value); }
        }
        private Vector2 _waveSource
        {
            get { return _material.GetVector("_Source"); }
            set { _material.SetVector("_Source", value); }
        }

        void Awake()
        {
            // Renderer.material gives this puzzle its own material copy, so _Progress, _Source and
            // _Filled do not spread to other renderers that use the same asset.
            _material = gameObject.GetComponent<MeshRenderer>().material;
        }

        public Mesh Mesh
        {
            get
            {
                // Fetched lazily, also when the cached mesh is empty; MeshFilter.mesh returns an
                // instance owned by this object.
                if (_mesh == null || _mesh.vertexCount == 0)
                {
                    _mesh = gameObject.GetComponent<MeshFilter>().mesh;
                    if (_mesh == null || _mesh.vertexCount == 0)
                    {
                        Debug.LogError("Puzzle: Trying to use component without Mesh assigned!");
                    }
                }
                return _mesh;
            }
            set
            {
                // Stores a copy, so Postprocess, which rewrites the mesh in place, leaves the
                // passed asset unchanged.
                _mesh = Instantiate(value);
                gameObject.GetComponent<MeshFilter>().mesh = _mesh;
            }
        }

        public void InvokeWave(int idx) {
            _waveSource = GetIncenter(idx);
            // Only one wave runs at a time: a running one is stopped, and the new one restarts
            // from 0 at the new source.
            if (_wave != null)
            {
                StopCoroutine(_wave);
                _wave = null;
            }
            _wave = StartCoroutine(WaveAnimation());
        }

        IEnumerator WaveAnimation() {
            var t = 0f;
            while (t < 1)
            {
                _waveProgress = t * WAVE_MAX;
                // At 0.85 per second the wave lasts about 1.18 s; the line after the loop pins the
                // value exactly at WAVE_MAX.
                t += Time.deltaTime * 0.85f;
                yield return null;
            }
            _waveProgress = WAVE_MAX;
        }
        
        public void Postprocess(Vector2 newSize, Action<PolygonData[]> action, NumbersFontManager fontManager = null, Color? color = null)
        {
            if (!Mesh)
            {
                Debug.LogError("Trying to postprocess empty mesh!");
                return;
            }
            if (_mesh.vertices.Length == 0)
            {
                return;
            }
            // Nothing is done unless a positive size requests scaling or a font manager requests
            // numbers.
            var needScale = true;
            if (newSize.x <= 0 || newSize.y <= 0)
            {
                needScale = false;
            }
            var createNumbersAndTris = fontManager != null;
            if (!needScale && !createNumbersAndTris)
            {
                return;
            }

            var vertices = new List<Vector3>(_mesh.vertices);
            var triangles = new List<int>(_mesh.triangles);
            var normals = new List<Vector3>(_mesh.normals);
            var colors = new List<Color>(_mesh.colors);
            var uv = new List<Vector2>(_mesh.uv);

            var indexCount = triangles.Count;

            var polygonsCount = 0;

            if (needScale) 
            {
                var bounds = Mesh.bounds;
                var size = bounds.size;
                // Uniform scale about the local origin by the smaller ratio, which keeps the
                // aspect; e.g. bounds 200 by 100 fitted into 400 by 400 give min(2, 4) = 2.
                var s = Mathf.Min(newSize.x / size.x, newSize.y / size.y);

                for (var j = 0; j < vertices.Count; j++)
                {
                    vertices[j] *= s;
                }
            }

            var vert2add = new List<Vector3>();
            var tris2add = new List<int>();
            var colors2add = new List<Color>();
            var uvs2add = new List<Vector2>();
            var normals2add = new List<Vector3>();
			var fontSizes = new List<int>();

            if (createNumbersAndTris)
            {
                // Incenters and font sizes are appended in visiting order but later read by id -
                // 1, so piece ids are expected to run 1, 2, 3 in vertex order.
                _incenters = new List<Vector2>();
                ForEachPolygon(vertices, normals, delegate (List<Vector3> v, int index) {
                    var incenter = GeometryHelper.ComputeTriangleIncenter(v);
                    _incenters.Add(incenter);
                    // The incenter is added before this check, so a degenerate piece still keeps
                    // its slot; it gets font size 0.
                    if (float.IsInfinity(incenter.x) || float.IsNaN(incenter.x) || float.IsInfinity(incenter.y) || float.IsNaN(incenter.y))
                    { 
                        Debug.LogWarningFormat("Found degenerated polygon! [id: {0}]", (int) normals[index - 1].x);
                        fontSizes.Add(0);
                        return;
                    }
                    // Writes the incenter into normal y and z of each vertex of this piece, which
                    // occupies the range [index - count, index).
                    for (var k = index - v.Count; k < index; k ++)
                    {
                        var newNormal = normals[k];
                        newNormal.y = incenter.x;
                        newNormal.z = incenter.y;
                        normals[k] = newNormal;
                    }
					var fontSize = NumbersFontManager.CalculateFontSize(v, incenter, (int) normals[index - 1].x);

					fontSizes.Add(fontSize);
                });
            }
            
            var polygonsData = new PolygonData[indexCount/3];
            var wireframeMeshBuilder = new WireframeMeshBuilder(fontManager, vertices.Count);
            wireframeMeshBuilder.Color = color == null ? Palette.WireframeColor : color.Value;
            // Second pass over the rescaled vertices: every piece gets an outline. With a font
            // manager, each piece also gets a PolygonData built from a copy of the reused vertex
            // list, plus a number at its incenter.
            ForEachPolygon(vertices, normals, delegate (List<Vector3> v, int index) {
                polygonsCount++;
                wireframeMeshBuilder.AddPolygon(v);
                if (!createNumbersAndTris)
                {
                    return;
                }
                var idx = (int) normals[index - 1].x;
				var fontSize = fontSizes[idx - 1];
                GeometryHelper.MoveToIncenter(v);
                polygonsData[idx - 1] = new PolygonData(idx, v.ToArray(), Vector2.zero, colors[index - 1], fontSize);
                wireframeMeshBuilder.AddNumber(_incenters[idx - 1], idx, fontSize, fontManager.PuzzleNumColor);
            });

            // Allocated once, one slot per piece, so progress applied earlier survives a later
            // Postprocess.
            if (_progress == null)
            {
                _progress = new float[polygonsCount];
            }

            if (createNumbersAndTris)
            {
                // The callback receives the data before the mesh is rewritten.
                action.Invoke(polygonsData);
                vertices.AddRange(vert2add);
                triangles.AddRange(tris2add);
                colors.AddRange(colors2add);
                uv.AddRange(uvs2add);
                normals.AddRange(normals2add);
            }
            
            // Rewritten in place with the scaled vertices and with normals that now carry the
            // incenters.
            _mesh.Clear();
            _mesh.SetVertices(vertices);
            _mesh.SetTriangles(triangles, 0);
            _mesh.SetColors(colors);
            _mesh.SetNormals(normals);
            _mesh.SetUVs(0, uv);
            _mesh.RecalculateBounds();

            Wireframe.LineWidth = 1.0f;
            Wireframe.Init(wireframeMeshBuilder, fontManager, polygonsData);
        }

        /// <summary>
        /// Groups consecutive vertices by the integer part of normal x and passes each run with its
        /// exclusive end index; e.g. x values 1,1,1,2,2,2,2 give (3 vertices, 3) and then (4
        /// vertices, 7). The same list is cleared after each call, so a callback must copy anything
        /// it keeps.
        /// </summary>
        private void ForEachPolygon(List<Vector3> vertices, List<Vector3> normals, Action<List<Vector3>, int> action)
        { 
            if (action == null)
            {
                return;
            }
            var polygonVertices = new List<Vector3>();
            var idx = normals[0].x;
            for (var i = 0; i < vertices.Count; i++)
            {
                if ((int) normals[i].x == (int) idx)
                {
                    polygonVertices.Add (vertices [i]);
                } 
                else 
                {
                    idx = normals [i].x;
                    action.Invoke (polygonVertices, i);
                    polygonVertices.Clear();
                    polygonVertices.Add(vertices[i]);
                }
            }
            action.Invoke (polygonVertices, vertices.Count);
        }
        		
        public bool IsFullyPainted
        {
            get
            {
                for (var i = 0; i < _progress.Length; i++)
                {
                    // The int cast truncates, so any value below 1, such as 0.99, counts as
                    // unpainted.
                    if ((int)_progress[i] == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void ApplyProgress(float[] progress)
        {
            if (_material == null)
            {
                return;
            }
            // Keeps the caller's array itself, so writes from FillPolygon and reads through
            // GetProgress both use it.
            _progress = progress;
            UpdateProgress();
        }

        private void OnApplicationPause(bool pause)
        {
            // Sends the array to the material again on every pause and every resume.
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            if (_progress != null)
            {
                _material.SetFloatArray("_Filled", _progress);
            }
        }

        public float[] GetProgress()
        {
            return _progress;
        }
        
        /// <summary>
        /// Ids are 1-based; any id outside 1 to the piece count is ignored.
        /// </summary>
        public void FillPolygon(int idx)
        {
            if (idx <= 0 || idx > _progress.Length)
            {
                return;
            }
            _progress[idx - 1] = 1;
            _material.SetFloatArray("_Filled", _progress);
        }

    }
}
