/*
 * Extension helpers for 2D geometry on Vector3 lists and points: recentring a polygon on its
 * bounding-box center or its triangle incenter, a polygon centroid, point-to-line distance, which
 * side of a line a point is on, and a color brightness test. Only x and y are read from the
 * points, and when points are shifted their z stays as it was. The list methods change the list in
 * place, and MoveToIncenter relies on ComputeTriangleIncenter.
 */
using System.Collections.Generic;
using Hive.Geometry;
using UnityEngine;

public class TutorialFinger : MonoBehaviour
{
    /// <summary>
    /// The sprite whose image and color the tutorial tweens switch and fade.
    /// </summary>
    public tk2dBaseSprite View;
}

public static class GeometryHelper
{
    /// <summary>
    /// Shifts every point so the center of the x/y bounding box lands on the origin; e.g. x over
    /// 2..6 and y over 0..4 gives center (4,2), so (2,0) becomes (-2,-2); the center's z is 0.
    /// </summary>
    public static void OptimizeCenter(this List<Vector3> vectors)
    {
        var maxX = float.MinValue;
        var minX = float.MaxValue;
        var maxY = float.MinValue;
        var minY = float.MaxValue;

        for (int i = 0; i < vectors.Count; i++)
        {
            maxX = Mathf.Max(vectors[i].x, maxX);
            minX = Mathf.Min(vectors[i].x, minX);
            maxY = Mathf.Max(vectors[i].y, maxY);
            minY = Mathf.Min(vectors[i].y, minY);
        }

        var currentCenter = new Vector3((maxX + minX) * .5f, (maxY + minY) * .5f);

        for (int i = 0; i < vectors.Count; i++)
        {
            vectors[i] -= currentCenter;
        }
    }

    public static void MoveToIncenter(this List<Vector3> vectors)
    {
        // For anything but three points the incenter comes back as zero, so the list is not moved.
        var incenter = (Vector3)ComputeTriangleIncenter(vectors);

        for (int i = 0; i < vectors.Count; i++)
        {
            vectors[i] -= incenter;
        }
    }

    /// <summary>
    /// Shoelace formula: each edge adds its cross term to twice the signed area and weights its
    /// endpoints by it; the square (0,0),(2,0),(2,2),(0,2) gives area 4 and centroid (1,1).
    /// </summary>
    public static Vector2 Compute2DPolygonCentroid(this List<Vector3> vertices)
    {
        Vector2 centroid = Vector2.zero;
        float signedArea = 0.0f;
        float x0 = 0.0f;
        float y0 = 0.0f; 
        float x1 = 0.0f; 
        float y1 = 0.0f;
        float a = 0.0f;

        int i = 0;
        for (i = 0; i < vertices.Count - 1; ++i)
        {  
            x0 = vertices[i].x;   
            y0 = vertices[i].y; 
            x1 = vertices[i + 1].x; 
            y1 = vertices[i + 1].y; 
            a = x0 * y1 - x1 * y0;
            signedArea += a;
            centroid.x += (x0 + x1) * a;
            centroid.y += (y0 + y1) * a;
        }

        // After the loop i is the last index, so this closes the outline with the edge back to
        // vertex 0.
        x0 = vertices[i].x;
        y0 = vertices[i].y;
        x1 = vertices[0].x; 
        y1 = vertices[0].y; 
        a = x0 * y1 - x1 * y0;
        signedArea += a;
        centroid.x += (x0 + x1) * a;
        centroid.y += (y0 + y1) * a;

        signedArea *= 0.5f;
        centroid.x /= (6.0f * signedArea);
        centroid.y /= (6.0f * signedArea);

        return centroid;
    }

    public static Vector2 ComputeTriangleIncenter(this List<Vector3> vertices)
    {
        if (vertices.Count != 3)
        {
            Debug.LogError("Trying to find incenter if non triangle polygon!");
            return Vector2.zero;
        }

        Vector2 A = vertices[0];
        Vector2 B = vertices[1];
        Vector2 C = vertices[2];

        // Each vertex is weighted by the length of the side opposite it; for (0,0),(4,0),(0,3) the
        // sides are 5, 3 and 4, the perimeter 12, and the incenter (1,1).
        var a = Vector2.Distance(B, C);
        var b = Vector2.Distance(A, C);
        var c = Vector2.Distance(A, B);

        var perimeter = a + b + c;
        var incenter = Vector2.zero;

        incenter.x = (a * A.x + b * B.x + c * C.x) / perimeter;
        incenter.y = (a * A.y + b * B.y + c * C.y) / perimeter;

        return incenter;
    }

    /// <summary>
    /// Perpendicular distance from p to the infinite line through a and b, as the absolute cross
    /// product over the length of a to b; p (0,1), a (0,0), b (2,0) gives 2/2 = 1.
    /// </summary>
    public static float GetDistance(this Vector2 p, Vector2 a, Vector2 b)
    {
        return Mathf.Abs((b.x - a.x) * (a.y - p.y) - (a.x - p.x) * (b.y - a.y)) / Mathf.Sqrt(Mathf.Pow(b.x - a.x, 2) + Mathf.Pow(b.y - a.y, 2));
    }

    /// <summary>
    /// The sign gives the side: with a (0,0) and b (1,0), p (0,1) gives -1, p (0,-1) gives 1, and
    /// points on the line give 0.
    /// </summary>
    public static float GetSide(this Vector3 p, Vector3 a, Vector3 b)
    {
        return (p.x - a.x) * (b.y - a.y) - (p.y - a.y) * (b.x - a.x);
    }

    public static float GetSide(this Vector2 p, Vector2 a, Vector2 b)
    {
        return (p.x - a.x) * (b.y - a.y) - (p.y - a.y) * (b.x - a.x);
    }

    public static bool IsDark(this Color color)
    {
        // Alpha is ignored; grey with 0.5 in each channel sums to exactly 1.5 and is not dark.
        return color.r + color.g + color.b < 1.5f;
    }
}
