/*
 * Carries one puzzle piece's index, outline vertices, incenter, fill colour and font size, from
 * Puzzle.Postprocess to the pieces and the wireframe.
 */
using UnityEngine;

namespace PolyArtbook
{
    public struct PolygonData
    {
        public int Idx;
        public Vector3[] Vertices;
        public Color Color;
        /// <summary>
        /// Puzzle.Postprocess stores Vector2.zero here after moving the vertices with
        /// MoveToIncenter.
        /// </summary>
        public Vector2 Incetner;
        public int FontSize;
        public PolygonData(int idx, Vector3[] vertices, Vector2 incenter, Color color, int fontSize) 
            : this()
        {
            Idx = idx;
            Vertices = vertices;
            Incetner = incenter;
            Color = color;
            FontSize = fontSize;
        }

        /// <summary>
        /// Same as the constructor, with the same argument order.
        /// </summary>
        public static PolygonData Create(int id, Vector3[] vertices, Vector2 incenter, Color color, int fontSize)
        {
            return new PolygonData(id, vertices, incenter, color, fontSize);
        }

        public override string ToString()
        {
            return string.Format("[{0}]: {1} vertices, color: {2}", Idx, Vertices.Length, Color);
        }
    }
}
