/* Stands in for Unity's 2D colliders: they hold their shape and answer OverlapPoint in world space from their transform; no physics runs. */
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        protected Vector2 ToLocal(Vector2 worldPoint) { return (Vector2)transform.InverseTransformPoint(worldPoint) - offset; }

        /// <summary>
        /// Answers false for every point in this stub, while in Unity a collider tests its own
        /// shape; the box, circle and polygon classes below override it here.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = ToLocal(point);
            return Mathf.Abs(p.x) <= size.x * 0.5f && Mathf.Abs(p.y) <= size.y * 0.5f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

        public override bool OverlapPoint(Vector2 point) { return Vector2.Distance(transform.TransformPoint(offset), point) <= WorldRadius; }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] _points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        public Vector2[] points { get { return (Vector2[])_points.Clone(); } set { _points = (Vector2[])value.Clone(); } }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = ToLocal(point);
            bool inside = false;
            for (int i = 0, j = _points.Length - 1; i < _points.Length; j = i++)
            {
                Vector2 a = _points[i], b = _points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }
}
