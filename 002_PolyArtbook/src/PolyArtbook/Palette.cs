/*
 * Shared colors: white with zero alpha, and the dark blue used for wireframes.
 */
using UnityEngine;

namespace PolyArtbook
{
    public static class Palette
    {
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color WireframeColor = new Color(0.004f, 0, 0.133f, 1);
    }
}
