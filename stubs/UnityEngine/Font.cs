/* Stands in for Unity's dynamic Font and CharacterInfo: requested glyphs get plain boxes packed into the font texture; when the texture has to grow, every glyph is placed anew and textureRebuilt fires, as with a dynamic font. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Glyph metrics come only from the requested size, unlike Unity, which measures each glyph's
    /// outline in the font file: at the default 16 a glyph is 8 wide, 12 tall (11.2 rounded up) and
    /// advances 9, and whitespace gets an empty box. The texture starts at 256 square and doubles
    /// until every glyph fits.
    /// </summary>
    public struct CharacterInfo
    {
        public int advance;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
        public Vector2 uvBottomLeft;
        public Vector2 uvBottomRight;
        public Vector2 uvTopRight;
        public Vector2 uvTopLeft;

        public int glyphWidth { get { return maxX - minX; } }
        public int glyphHeight { get { return maxY - minY; } }
    }

    public class Font : Object
    {
        public static event Action<Font> textureRebuilt;
        internal static void ResetGlobals() { textureRebuilt = null; }

        readonly List<KeyValuePair<char, int>> _glyphs = new List<KeyValuePair<char, int>>();
        readonly Dictionary<KeyValuePair<char, int>, Rect> _cells = new Dictionary<KeyValuePair<char, int>, Rect>();
        Texture2D _texture = new Texture2D(256, 256, TextureFormat.Alpha8, false);

        public Font() : this("") { }
        public Font(string name) { this.name = name; material = new Material(); material.mainTexture = _texture; }

        public Material material { get; set; }
        public int fontSize { get { return 16; } }

        int Size(int size) { return size > 0 ? size : fontSize; }

        public void RequestCharactersInTexture(string characters, int size = 0)
        {
            bool added = false;
            foreach (char ch in characters)
            {
                var key = new KeyValuePair<char, int>(ch, Size(size));
                if (_cells.ContainsKey(key)) continue;
                _glyphs.Add(key);
                added = true;
            }
            if (!added) return;
            int side = _texture.width;
            while (!Pack(side)) side *= 2;
            if (side != _texture.width)
            {
                _texture.Resize(side, side);
                if (textureRebuilt != null) textureRebuilt(this);
            }
        }

        bool Pack(int side)
        {
            var cells = new Dictionary<KeyValuePair<char, int>, Rect>();
            int x = 0, y = 0, row = 0;
            foreach (var g in _glyphs)
            {
                int s = g.Value;
                if (x + s > side) { x = 0; y += row; row = 0; }
                if (s > side || y + s > side) return false;
                cells[g] = new Rect(x, y, s, s);
                x += s;
                row = Math.Max(row, s);
            }
            _cells.Clear();
            foreach (var c in cells) _cells[c.Key] = c.Value;
            return true;
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0)
        {
            info = new CharacterInfo();
            Rect cell;
            int s = Size(size);
            if (!_cells.TryGetValue(new KeyValuePair<char, int>(ch, s), out cell)) return false;
            float side = _texture.width;
            int w = char.IsWhiteSpace(ch) ? 0 : (int)Math.Ceiling(s * 0.5f), h = char.IsWhiteSpace(ch) ? 0 : (int)Math.Ceiling(s * 0.7f);
            info.minX = 0; info.maxX = w; info.minY = 0; info.maxY = h;
            info.advance = (int)Math.Ceiling(s * 0.55f);
            float u0 = cell.x / side, v0 = cell.y / side, u1 = (cell.x + w) / side, v1 = (cell.y + h) / side;
            info.uvBottomLeft = new Vector2(u0, v0); info.uvBottomRight = new Vector2(u1, v0);
            info.uvTopLeft = new Vector2(u0, v1); info.uvTopRight = new Vector2(u1, v1);
            return true;
        }
    }
}
