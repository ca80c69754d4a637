/* Stands in for Unity's Material and Shader: a material is a bag of named properties (colours, floats, vectors, textures); shaders are blank named placeholders with the global shader state. */
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each material keeps its properties in one dictionary keyed by name, and colours are stored
    /// as Vector4, so GetVector reads back what SetColor wrote. A missing or mistyped entry reads
    /// as the type's default. Unlike Unity, which returns null when no shader has the name,
    /// Shader.Find here builds a fresh shader for any name.
    /// </summary>
    public class Material : Object
    {
        internal Component _owner;
        Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material() : this(new Shader()) { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _properties = new Dictionary<string, object>(source._properties);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string key) { object v; return _properties.TryGetValue(key, out v) && v is T ? (T)v : default(T); }

        public void SetColor(string key, Color value) { _properties[key] = (Vector4)value; }
        public Color GetColor(string key) { return Get<Vector4>(key); }
        public void SetVector(string key, Vector4 value) { _properties[key] = value; }
        public Vector4 GetVector(string key) { return Get<Vector4>(key); }
        public void SetFloat(string key, float value) { _properties[key] = value; }
        public void SetFloat(int id, float value) { SetFloat(Shader.IDToName(id), value); }
        public float GetFloat(string key) { return Get<float>(key); }
        public void SetFloatArray(string key, float[] values) { _properties[key] = (float[])values.Clone(); }
        public void SetTexture(string key, Texture value) { _properties[key] = value; }
        public Texture GetTexture(string key) { return Get<Texture>(key); }

        protected internal override Object CloneObject()
        {
            var m = (Material)base.CloneObject();
            m._owner = null;
            m._properties = new Dictionary<string, object>(_properties);
            return m;
        }
    }

    public class Shader : Object
    {
        static readonly List<string> _ids = new List<string>();
        static readonly HashSet<string> _globalKeywords = new HashSet<string>();
        static readonly Dictionary<string, float> _globalFloats = new Dictionary<string, float>();

        public Shader() { name = ""; }

        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            int i = _ids.IndexOf(name);
            if (i < 0) { _ids.Add(name); i = _ids.Count - 1; }
            return i;
        }
        internal static string IDToName(int id) { return _ids[id]; }

        /* Engine-wide render state back to start (for EngineHost.Reset). */
        internal static void ResetGlobals() { _globalKeywords.Clear(); _globalFloats.Clear(); RenderTexture.active = null; Font.ResetGlobals(); }

        public static void SetGlobalFloat(string name, float value) { _globalFloats[name] = value; }
        public static float GetGlobalFloat(string name) { float v; return _globalFloats.TryGetValue(name, out v) ? v : 0f; }
        public static void EnableKeyword(string keyword) { _globalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { _globalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return _globalKeywords.Contains(keyword); }
    }
}
