/* Stands in for Unity's renderers (Renderer, MeshRenderer, SpriteRenderer, LineRenderer, ParticleSystemRenderer), MeshFilter and UnityEngine.Rendering's modes: they hold their settings and draw nothing. Renderer.material and MeshFilter.mesh hand out the component's own copy on first use, as the engine does. */
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>
        /// These only store values: nothing here reads enabled or the shadow and probe settings,
        /// whereas in Unity a disabled renderer stops drawing and these settings change how it is
        /// lit.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; } = Rendering.ReflectionProbeUsage.BlendProbes;
        public Rendering.LightProbeUsage lightProbeUsage { get; set; } = Rendering.LightProbeUsage.BlendProbes;

        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(sharedMaterial._owner, this))
                {
                    var copy = Instantiate(sharedMaterial);
                    copy.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = copy;
                    copy._owner = this;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; if (value != null) value._owner = this; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { var p = new Vector3[value]; System.Array.Copy(_positions, p, System.Math.Min(value, _positions.Length)); _positions = p; }
        }

        public void SetPositions(Vector3[] positions)
        {
            var p = (Vector3[])_positions.Clone();
            System.Array.Copy(positions, p, System.Math.Min(positions.Length, p.Length));
            _positions = p;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh _mesh;

        public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; } }

        public Mesh mesh
        {
            get
            {
                if (_mesh == null || !ReferenceEquals(_mesh._owner, this))
                {
                    var copy = _mesh != null ? Instantiate(_mesh) : new Mesh();
                    if (_mesh != null) copy.name = _mesh.name + " Instance";
                    _mesh = copy;
                    copy._owner = this;
                }
                return _mesh;
            }
            set { _mesh = value; if (value != null) value._owner = this; }
        }
    }
}
