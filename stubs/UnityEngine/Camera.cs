/* Stands in for Unity's Camera: holds its settings, maps screen/viewport/world points from its transform and the screen size, and "renders" by clearing its target texture to the background colour. */
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public int eventMask { get; set; } = -1;

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
        }

        float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        Rect ViewRect
        {
            get
            {
                var r = Rect.MinMaxRect(Mathf.Clamp01(rect.xMin), Mathf.Clamp01(rect.yMin), Mathf.Clamp01(rect.xMax), Mathf.Clamp01(rect.yMax));
                return new Rect(r.x * TargetWidth, r.y * TargetHeight, r.width * TargetWidth, r.height * TargetHeight);
            }
        }
        public float aspect { get { var r = ViewRect; return r.height > 0f ? r.width / r.height : 1f; } }

        Vector2 HalfSize(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector2 half = HalfSize(p.z);
            var local = new Vector3((p.x * 2f - 1f) * half.x, (p.y * 2f - 1f) * half.y, p.z);
            return transform.position + transform.rotation * local;
        }

        Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfSize(local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        Vector3 ScreenToViewportPoint(Vector3 p) { var r = ViewRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        Vector3 ViewportToScreenPoint(Vector3 p) { var r = ViewRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

        /// <summary>
        /// Draws none of the scene. Unlike Unity, which renders what the camera sees, this stub
        /// only fills targetTexture with backgroundColor, and it does nothing when there is no
        /// target texture.
        /// </summary>
        public void Render()
        {
            if (targetTexture != null) targetTexture.Fill(backgroundColor);
        }
    }
}
