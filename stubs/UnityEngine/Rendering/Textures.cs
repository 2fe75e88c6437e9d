// Stand-in for Unity's textures, sprites, materials and shaders (blank plain data; used by the photo booth, UI images and renderers).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Textures keep only their size and never pixel data, unlike Unity: ReadPixels copies nothing
    /// and Apply does nothing.
    /// </summary>
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        protected int w = 2, h = 2;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        Color[] pixels;
        public Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { w = width; h = height; this.format = format; }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { pixels = null; }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        public bool Resize(int width, int height) { w = width; h = height; pixels = null; return true; }

        // A valid PNG of the texture's size with blank (black) pixels.
        public byte[] EncodeToPNG()
        {
            // The PNG always holds 8-bit RGB black pixels and drops alpha even for RGBA32, whereas
            // Unity encodes the texture's actual pixels.
            var raw = new MemoryStream();
            for (int y = 0; y < h; y++) { raw.WriteByte(0); raw.Write(new byte[w * 3], 0, w * 3); }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        /// <summary>
        /// Returns PNG bytes and ignores quality, unlike Unity, which encodes a JPEG.
        /// </summary>
        public byte[] EncodeToJPG(int quality = 75) { return EncodeToPNG(); }
        static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            Be(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            Be(b, 8 + data.Length, (int)Crc32.Of(b, 4, 4 + data.Length));
            s.Write(b, 0, b.Length);
        }

        // Takes the size from a PNG header; the pixels stay blank.
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            // Unity decodes the pixels of PNG or JPEG data; here only a PNG's size is read, and
            // JPEG data returns false.
            if (data == null || data.Length < 24) return false;
            if (data[0] == 137 && data[1] == 80)
            {
                Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
                return true;
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100f;
        public Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Shader : Object
    {
        public Shader() { }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1f, 1f);
        public int renderQueue = 2000;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue; name = source.name;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
        }
        public void SetFloat(string n, float v) { props[n] = v; }
    }
}
