/* Stands in for Unity's Texture, Texture2D, RenderTexture and Graphics: textures hold their pixels on the CPU side (ReadPixels copies from the active render texture, EncodeToPNG writes a real RGBA PNG); no shader runs. */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public class Texture : Object
    {
        internal Color[] _pixels = new Color[0];
        int _width, _height;

        public int width { get { return _width; } }
        public int height { get { return _height; } }

        internal void Resize(int w, int h) { _width = w; _height = h; _pixels = new Color[Math.Max(0, w * h)]; }

        protected internal override Object CloneObject()
        {
            var t = (Texture)base.CloneObject();
            t._pixels = (Color[])_pixels.Clone();
            return t;
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(0, 0) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored and pixels are kept as full colours whatever the format, while
        /// Unity's Alpha8 stores only alpha.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); _format = textureFormat; name = ""; }

        readonly TextureFormat _format;

        public Color32[] GetPixels32() { return _pixels.Select(c => (Color32)c).ToArray(); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            // With no active render texture every pixel read is black; Unity reads from the screen
            // instead.
            RenderTexture rt = RenderTexture.active;
            int sw = rt != null ? rt.width : Screen.width, sh = rt != null ? rt.height : Screen.height;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= sw || sy >= sh || dx >= width || dy >= height) continue;
                    Color c = rt != null ? rt._pixels[sy * sw + sx] : Color.black;
                    if (_format == TextureFormat.RGB24) c.a = 1f;
                    _pixels[dy * width + dx] = c;
                }
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { Color32 c = _pixels[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width); BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { Resize(width, height); name = ""; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }

        /// <summary>
        /// Does nothing; Unity frees the texture's hardware resources.
        /// </summary>
        public void Release() { }

        internal void Fill(Color color) { for (int i = 0; i < _pixels.Length; i++) _pixels[i] = color; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies pixels in index order with no scaling and ignores mat; Unity draws source
        /// stretched over dest through the material's shader.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (source != null && dest != null && source != dest) Array.Copy(source._pixels, dest._pixels, Math.Min(source._pixels.Length, dest._pixels.Length));
        }
    }
}
