/*
 * Triangulates a simple polygon by ear clipping, reading only the x and y of each point.
 * Triangulate orders a working index array V so the outline runs counterclockwise, based on the
 * sign of Area. It then walks consecutive vertex triples. Whenever Snip accepts the middle vertex
 * as an ear, a triangle is emitted and that vertex is dropped from V. A budget of 2 * nv tries,
 * reset after each ear, ends the loop on degenerate input and returns the triangles found so far.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hive.Geometry
{
    public static class Triangulator
    {
        /// <summary>
        /// Returns indices into points, each plus offset so they can address a shared vertex
        /// buffer. n points yield at most n - 2 triangles.
        /// </summary>
        public static int[] Triangulate(IList<Vector3> points, int offset = 0)
        {
            List<int> indices = new List<int>();

            int n = points.Count;
            // Fewer than three points cannot form a triangle, so an empty array is returned.
            if (n < 3)
            {
                return indices.ToArray();
            }

            int[] V = new int[n];
            if (Area(points) > 0)
            {
                for (int v = 0; v < n; v++)
                    V[v] = v;
            }
            else
            {
                for (int v = 0; v < n; v++)
                    V[v] = (n - 1) - v;
            }

            int nv = n;
            // Allows two full passes over the remaining vertices without finding an ear before
            // giving up.
            int count = 2 * nv;
            int c = 0;
            int m = nv - 1;
            while (nv > 2)
            {
                if ((count--) <= 0)
                {
                    return indices.ToArray();
                }

                // three consecutive vertices in current polygon, <u,v,w>
                int u = m;
                if (nv <= u)
                {
                    u = 0;
                }

                int v = u + 1;
                if (nv <= v)
                {
                    v = 0;
                }

                m = v;

                int w = v + 1;
                if (nv <= w)
                {
                    w = 0;
                }

                if (Snip(points, u, v, w, nv, V))
                {
                    int a, b, cc, s, t;

                    // true names of the vertices
                    a = V[u];
                    b = V[v];
                    cc = V[w];

                    // output triangle
                    indices.Add(a + offset);
                    indices.Add(b + offset);
                    indices.Add(cc + offset);

                    c++;

                    // remove v from the remaining polygon
                    s = v;
                    for (t = v + 1; t < nv; t++)
                    {
                        V[s] = V[t];
                        s++;
                    }

                    nv--;

                    // resest error detection counter
                    count = 2 * nv;
                }
            }

            // Reversing the whole list flips both the triangle order and each triangle's winding,
            // from counterclockwise to clockwise.
            indices.Reverse();
            return indices.ToArray();
        }

        /// <summary>
        /// Shoelace formula, positive for a counterclockwise outline with y up. For the square
        /// (0,0), (1,0), (1,1), (0,1) the terms sum to 2, which gives 1.
        /// </summary>
        private static float Area(IList<Vector3> points)
        {
            int n = points.Count;

            float A = 0.0f;

            for (int p = n - 1, q = 0; q < n; p = q++)
            {
                Vector2 pval = points[p];
                Vector2 qval = points[q];
                A += pval.x * qval.y - qval.x * pval.y;
            }

            return (A * 0.5f);
        }

        private static bool Snip(IList<Vector3> points, int u, int v, int w, int n, int[] V)
        {
            int p;
            Vector2 A = points[V[u]];
            Vector2 B = points[V[v]];
            Vector2 C = points[V[w]];

            // Rejects the triple unless A, B, C turn counterclockwise by more than Mathf.Epsilon,
            // so reflex and collinear corners never become ears.
            if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
                return false;

            // An ear must contain no other remaining vertex. Points already clipped from V are not
            // tested.
            for (p = 0; p < n; p++)
            {
                if ((p == u) || (p == v) || (p == w))
                    continue;
                Vector2 P = points[V[p]];
                if (InsideTriangle(A, B, C, P))
                    return false;
            }

            return true;
        }

        private static bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
        {
            float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
            float cCROSSap, bCROSScp, aCROSSbp;

            ax = C.x - B.x; ay = C.y - B.y;
            bx = A.x - C.x; by = A.y - C.y;
            cx = B.x - A.x; cy = B.y - A.y;
            apx = P.x - A.x; apy = P.y - A.y;
            bpx = P.x - B.x; bpy = P.y - B.y;
            cpx = P.x - C.x; cpy = P.y - C.y;

            aCROSSbp = ax * bpy - ay * bpx;
            cCROSSap = cx * apy - cy * apx;
            bCROSScp = bx * cpy - by * cpx;

            // P counts as inside when it lies left of or on every edge, so a vertex touching the
            // boundary also blocks the ear.
            return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
        }
    }
}
