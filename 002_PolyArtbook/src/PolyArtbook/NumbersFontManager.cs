/*
 * Builds mesh quads for polygon numbers from a dynamic font. AddNumberData requests the digits,
 * records them per font size in _fontSizesCache and appends centred glyph quads to the caller's
 * lists, and Update requests every cached set again each frame. When the texture of NumbersFont is
 * rebuilt, FontTextureRebuilt fires so listeners can rebuild meshes whose UVs changed. Awake and
 * OnDestroy pair the static Font.textureRebuilt subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PolyArtbook
{
    public class NumbersFontManager : MonoBehaviour
    {
        public const int FONT_SIZE_SF = 4;
        public const float FONT_SIZE_GF = 0.3f;

        public Font NumbersFont;
        public Color PuzzleNumColor = Color.white;
        public Color PiecesLightNumColor = Color.white;
        public Color PiecesDarkNumColor = Color.black;

        /// <summary>
        /// Maps a font size to the distinct characters drawn at that size; the numbers 12 and 21 at
        /// size 40 leave "12".
        /// </summary>
        private Dictionary<int, string> _fontSizesCache = new Dictionary<int, string>();

        public event Action FontTextureRebuilt;

        void Awake()
        {
            Font.textureRebuilt += OnFontTextureRebuilt;
        }

        void Update()
        {
            // Requests every cached character set each frame so glyphs already drawn remain in the
            // font texture.
            foreach (var item in _fontSizesCache)
            {
                NumbersFont.RequestCharactersInTexture(item.Value, item.Key);
            }
        }

        void OnFontTextureRebuilt(Font changedFont)
        {
            if (NumbersFont != changedFont)
                return;

            if (FontTextureRebuilt != null)
                FontTextureRebuilt();
        }

        void OnDestroy()
        {
            Font.textureRebuilt -= OnFontTextureRebuilt;
        }

        /// <summary>
        /// Create an array of vertices, UV-s, colors for a polygon number
        /// </summary>
        public void AddNumberData(ref List<Vector3> vertices, ref List<Color> colors, ref List<Vector2> uvs, ref List<int> triangles, ref List<Vector3> normals, Vector2 center, int sourceVertCount, int num, int fontSize, Color numColor, float scale)
        {
            float cumulativeAdvance = 0.0f;
            string source = num.ToString();

            NumbersFont.RequestCharactersInTexture(num.ToString(), fontSize);

            string newFontChars;

            // Merges this number's characters into the cached set for the size, adding only the
            // missing ones.
            if (_fontSizesCache.TryGetValue(fontSize, out newFontChars))
            {
                for (int i = 0; i < source.Length; ++i)
                {
                    string ch = source[i].ToString();
                    if (!newFontChars.Contains(ch)) newFontChars += ch;
                }

                _fontSizesCache[fontSize] = newFontChars;
            }
            else
            {
                newFontChars = string.Empty;

                for (int i = 0; i < source.Length; ++i)
                {
                    string ch = source[i].ToString();
                    if (!newFontChars.Contains(ch)) newFontChars += ch;
                }

                _fontSizesCache.Add(fontSize, newFontChars);
            }

            CharacterInfo[] infos = new CharacterInfo[source.Length];
            Vector2 size = Vector2.zero;

            // Width is the sum of the glyph widths and height is the tallest glyph.
            for (int i = 0; i < source.Length; ++i)
            {
                NumbersFont.GetCharacterInfo(source[i], out infos[i], fontSize);
                size.x += infos[i].glyphWidth;
                size.y = Mathf.Max(size.y, infos[i].glyphHeight);
            } //for in text

            size *= scale;
            // Halved and negated so origin sits half the text size left of and below center: two
            // glyphs 20 wide and 30 high at scale 0.5 give an offset of (-10, -7.5).
            size *= -0.5f;

            // The number is stored in the x of every vertex normal of its glyphs, with y set to
            // -1.
            Vector3 normal = new Vector3(num, -1, 0);

            for (int i = 0; i < source.Length; ++i)
            {
                CharacterInfo info = infos[i];

                Vector2 origin = size + center;

                // Corners run top-left, top-right, bottom-right, bottom-left at z -1, matching the
                // UV order below.
                vertices.Add(new Vector3(origin.x + cumulativeAdvance + info.minX * scale, origin.y + info.maxY * scale, -1));
                vertices.Add(new Vector3(origin.x + cumulativeAdvance + info.maxX * scale, origin.y + info.maxY * scale, -1));
                vertices.Add(new Vector3(origin.x + cumulativeAdvance + info.maxX * scale, origin.y + info.minY * scale, -1));
                vertices.Add(new Vector3(origin.x + cumulativeAdvance + info.minX * scale, origin.y + info.minY * scale, -1));

                for (int j = 0; j < 4; ++j)
                {
                    colors.Add(numColor);
                    normals.Add(normal);
                }

                uvs.Add(info.uvTopLeft);
                uvs.Add(info.uvTopRight);
                uvs.Add(info.uvBottomRight);
                uvs.Add(info.uvBottomLeft);

                // vertCount already includes the quad just added, so minus 4 through minus 1 index
                // its corners, shifted by sourceVertCount; the quad splits into triangles 0-1-2
                // and 0-2-3.
                int vertCount = vertices.Count;

                triangles.Add(sourceVertCount + vertCount - 4);
                triangles.Add(sourceVertCount + vertCount - 3);
                triangles.Add(sourceVertCount + vertCount - 2);

                triangles.Add(sourceVertCount + vertCount - 4);
                triangles.Add(sourceVertCount + vertCount - 2);
                triangles.Add(sourceVertCount + vertCount - 1);

                cumulativeAdvance += (info.advance) * scale;
            }
        }

        public CharacterInfo GetInfo(char ch, int size)
        {
            CharacterInfo info;
            NumbersFont.GetCharacterInfo(ch, out info, size);
            return info;
        }

        public static int CalculateFontSize(List<Vector3> v, Vector2 incenter, int idx)
        {
            // Takes the GeometryHelper.GetDistance result for incenter and the first two vertices,
            // shrinks it by 10% per digit of idx, truncates it and multiplies by FONT_SIZE_SF:
            // distance 20 and idx 15 give 20 × 0.8 = 16, then 64.
            return (int)(Mathf.Abs(GeometryHelper.GetDistance(incenter, v[0], v[1]) * (1 - idx.ToString().Length * 0.1f))) * FONT_SIZE_SF;
        }
    }
}
