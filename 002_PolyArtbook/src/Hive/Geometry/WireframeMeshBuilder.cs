/*
 * Accumulates the vertex, normal, color, UV and index lists of one Unity mesh that draws polygon
 * outlines and number labels. AddPolygon emits two vertices at each perimeter point, one with a
 * zero normal and one with a scaled corner direction, and joins neighbouring pairs into a closed
 * strip of quads. AddNumber lets the font manager append to the same lists by reference. BuildMesh
 * or FillMesh copies the lists into a Mesh. Nothing here clears the lists, so later additions
 * build on the same geometry.
 */
using System.Collections.Generic;
using PolyArtbook;
using UnityEngine;

namespace Hive.Geometry
{
    public class WireframeMeshBuilder
    {

        public Color Color;

        private List<Vector3> _vertices;
        private List<Vector3> _normals;
        private List<Vector2> _uvs;
        private List<Color> _colors;
        private List<int> _triangles;

        private NumbersFontManager _fontManager;

        private bool _haveNumbers;

        public WireframeMeshBuilder(NumbersFontManager fontManager, int capacity)
        {
            _vertices = new List<Vector3>(capacity);
            _normals = new List<Vector3>(capacity);
            _uvs = new List<Vector2>(capacity);
            _colors = new List<Color>(capacity);
            _triangles = new List<int>(capacity * 3);
            _fontManager = fontManager;
        }

        public Font NumbersFont
        {
            get { return _fontManager != null ? _fontManager.NumbersFont : null; }
        }

        public bool HaveNumbers
        {
            get { return _haveNumbers; }
        }

        public void AddPolygon(IList<Vector3> perimeterVertices, Color? color = null)
        {
            // A null color falls back to the builder's Color field.
            if (color == null)
            {
                color = Color;
            }

            int pvCount = perimeterVertices.Count;

            int triStart = _vertices.Count;
            // triStart2 advances by 2 per point, so each iteration ends on that point's offset
            // vertex, triStart + 2i + 1, with the zero-normal copy just before it.
            int triStart2 = triStart - 1;

            for (int i = 0; i < pvCount; i++)
            {
                int iNext = i + 1;
                if (iNext == pvCount)
                {
                    iNext = 0;
                }
                int iPrev = i - 1;
                if (iPrev < 0)
                {
                    iPrev = pvCount - 1;
                }

                // (2D) Normals: we must add them even if they are zero.
                // Since the mesh has a multiply-stage shader, the zero normals will be filled with appropriate values.

                Vector3 current = perimeterVertices[i];
                Vector3 prev = perimeterVertices[iPrev];
                Vector3 next = perimeterVertices[iNext];

                Vector3 toPrev = (prev - current).normalized;
                Vector3 toNext = (next - current).normalized;

                // This is the bisector of the two edge directions. sign picks its side from their
                // 2D cross product, and 1 / sin(half the corner angle) lengthens it as for a miter
                // join, so a 90-degree corner scales it by about 1.414.
                Vector3 meanNormal = (toPrev + toNext).normalized;
                float sign = Mathf.Sign(((toPrev.x*toNext.y) - (toPrev.y*toNext.x)));
                float alfa = Vector3.Angle(toNext, toPrev) * 0.5f * Mathf.Deg2Rad;
                alfa = 1f/Mathf.Sin(alfa);

                _vertices.Add(current);
                _normals.Add(Vector3.zero);
                _colors.Add(color.Value);
                _uvs.Add(new Vector2(2, 2)); // texture coordinates are unused except flags

                _vertices.Add(current);
                _normals.Add(meanNormal*sign*alfa);
                _colors.Add(color.Value);
                _uvs.Add(new Vector2(2, 2)); // texture coordinates are unused except flags

                triStart2 += 2;

                // From the second point on, two triangles join the previous pair (triStart2 - 3,
                // triStart2 - 2) to the current pair (triStart2 - 1, triStart2).
                if (i > 0)
                {
                    _triangles.Add(triStart2 - 1);
                    _triangles.Add(triStart2 - 2);
                    _triangles.Add(triStart2 - 3);

                    _triangles.Add(triStart2 - 2);
                    _triangles.Add(triStart2 - 1);
                    _triangles.Add(triStart2);
                }
            }

            // Closing quad between the last pair and the first. For three points starting at index
            // 0 this adds triangles (5, 0, 1) and (0, 5, 4).
            _triangles.Add(triStart2);
            _triangles.Add(triStart);
            _triangles.Add(triStart + 1);

            _triangles.Add(triStart);
            _triangles.Add(triStart2);
            _triangles.Add(triStart2 - 1);
        }

        /// <summary>
        /// Sets HaveNumbers and passes all five lists by ref to AddNumberData, so its output shares
        /// this builder's buffers.
        /// </summary>
        public void AddNumber(Vector3 center, int number, int fontSize, Color color)
        {
            _haveNumbers = true;
            _fontManager.AddNumberData(
                ref _vertices, ref _colors, ref _uvs, ref _triangles, ref _normals,
                center, 0, number, fontSize, color, scale: NumbersFontManager.FONT_SIZE_GF);
        }

        public Mesh BuildMesh()
        {
            var mesh = new Mesh();
            FillMesh(mesh);
            return mesh;
        }

        public void FillMesh(Mesh mesh)
        {
            // Clearing first drops old triangles that could index past a smaller new vertex count.
            mesh.Clear();
            mesh.SetVertices(_vertices);
            mesh.SetNormals(_normals);
            mesh.SetColors(_colors);
            mesh.SetUVs(0, _uvs);
            mesh.SetTriangles(_triangles, 0);
            // Bounds are recomputed from the new vertices.
            mesh.RecalculateBounds();
        }
    }
}
