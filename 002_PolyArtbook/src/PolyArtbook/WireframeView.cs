/*
 * Shows the outline-and-number overlay built by WireframeMeshBuilder. Init installs the built mesh
 * and a material. When the mesh has numbers, Init fills each digit quad's UVs from the font
 * manager and refills them whenever the font texture is rebuilt. HideNumbers moves the digits out
 * of view and stops the refills.
 */
using Hive.Geometry;
using System;
using UnityEngine;

namespace PolyArtbook
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class WireframeView : MonoBehaviour
    {
        [SerializeField]
        private float _lineWidth = 1.0f;

        private MeshFilter _meshFilter;
        private MeshRenderer _meshRenderer;
        /// <summary>
        /// Every view that uses the default shares this one material instance, so setting LineWidth
        /// on one view changes all of them.
        /// </summary>
        private static Material _cachedDefaultMaterial = null;
        private Material _material;
        private NumbersFontManager _fontManager;
        private PolygonData[] _data;

        public MeshFilter MeshFilter
        {
            get { return _meshFilter ?? (_meshFilter = GetComponent<MeshFilter>()); }
        }

        public MeshRenderer MeshRenderer
        {
            get { return _meshRenderer ?? (_meshRenderer = GetComponent<MeshRenderer>()); }
        }

        private static Material GetCachedDefaultMaterial()
        {
            if (_cachedDefaultMaterial == null)
            {
                _cachedDefaultMaterial = Instantiate(Resources.Load<Material>("Materials/Wireframe"));
            }
            return _cachedDefaultMaterial;
        }

        private Material Material
        {
            get { return _material ?? (_material = GetCachedDefaultMaterial()); }
        }

        public float LineWidth
        {
            get { return _lineWidth; }
            set
            {
                _lineWidth = value;
                ApplyShaderParams();
            }
        }

        public void Init(WireframeMeshBuilder meshBuilder, NumbersFontManager fontManager, PolygonData[] data)
        {
            _fontManager = fontManager;
            _data = data;
            MeshFilter.sharedMesh = meshBuilder.BuildMesh();
            MeshRenderer.sharedMaterial = Material;
            if (meshBuilder.NumbersFont != null)
            {
                Material.mainTexture = meshBuilder.NumbersFont.material.mainTexture;
            }
            // Also fills the UVs immediately instead of waiting for the next rebuild.
            if (meshBuilder.HaveNumbers)
            {
                _fontManager.FontTextureRebuilt += OnFontTextureRebuilt;
                OnFontTextureRebuilt();
            }
        }

        private void ApplyShaderParams()
        {
            Material.SetFloat("_LineWidth", _lineWidth);
        }

        private void Start()
        {
            MeshRenderer.sharedMaterial = Material;
            ApplyShaderParams();
        }

        private void OnFontTextureRebuilt()
        {
            // Each digit's quad takes the four corner UVs of its glyph at the piece's font size.
            ForNumberUvs((ch, uvs, n, d) => {
                var info = _fontManager.GetInfo(ch, _data[d].FontSize);
                uvs[n] = info.uvTopLeft;
                uvs[n + 1] = info.uvTopRight;
                uvs[n + 2] = info.uvBottomRight;
                uvs[n + 3] = info.uvBottomLeft;
            });
        }

        public void HideNumbers()
        {
            // Every digit UV is moved to float.MinValue. The handler is removed so a later rebuild
            // does not bring the digits back.
            var zero = new Vector2(float.MinValue, float.MinValue);
            ForNumberUvs((ch, uvs, n, d) => {
                for (var k = 0; k < 4; k ++)
                {
                    uvs[n + k] = zero;
                }
            });
            if (_fontManager != null)
            {
                _fontManager.FontTextureRebuilt -= OnFontTextureRebuilt;
            }
        }

        /// <summary>
        /// Follows the UV layout the loop expects: n advances by six before each piece, then by
        /// four for each digit, left to right. E.g. for pieces 7 and 12, '7' fills 6–9, '1' fills
        /// 16–19 and '2' fills 20–23. The uv array obtained from the mesh is a copy, so it is
        /// written back at the end.
        /// </summary>
        private void ForNumberUvs(Action<char, Vector2[], int, int> action)
        {
            if (MeshFilter == null || MeshFilter.sharedMesh == null || action == null)
            {
                return;
            }
            var uvs = MeshFilter.sharedMesh.uv;
            var n = 0;
            for (var d = 0; d < _data.Length; d++)
            {
                n += 6;
                var str = _data[d].Idx.ToString();
                for (var strIndex = str.Length - 1; strIndex >= 0; strIndex--)
                {
                    action.Invoke(str[str.Length - strIndex - 1], uvs, n, d);
                    n += 4;
                }
            }
            MeshFilter.sharedMesh.uv = uvs;
        }

        private void OnDestroy()
        {
            if (_fontManager != null)
            {
                _fontManager.FontTextureRebuilt -= OnFontTextureRebuilt;
            }
        }
    }
}
