// Stands in for Unity's textures and screen capture: pixels kept in memory, a blank screen, real PNG files.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }

    public class RenderTexture : Texture
    {
        readonly int w, h;

        /// <summary>
        /// The depth argument is ignored here; in Unity it sets the bit depth of the texture's
        /// depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { w = width; h = height; }

        public override int width => w;
        public override int height => h;

        /// <summary>
        /// The render target that ReadPixels reads; null is the screen.
        /// </summary>
        public static RenderTexture active { get; set; }
    }

    /// <summary>
    /// A texture whose RGBA pixels are kept in rows from the bottom.
    /// </summary>
    public class Texture2D : Texture
    {
        readonly int w, h;
        readonly TextureFormat format;
        readonly byte[] pixels;

        /// <summary>
        /// mipChain is ignored, so no mipmaps are made as Unity would make them. Each pixel takes
        /// four bytes whatever the format; the format only decides whether EncodeToPNG writes
        /// alpha.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width; h = height; format = textureFormat;
            pixels = new byte[w * h * 4];
        }

        public override int width => w;
        public override int height => h;

        /// <summary>
        /// Copies the source rectangle of the active render target (a blank black screen here) to destX, destY.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            int tw = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int th = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= tw || sy >= th || dx < 0 || dy < 0 || dx >= w || dy >= h) continue;
                    int i = (dy * w + dx) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    pixels[i + 3] = 255;
                }
        }

        /// <summary>
        /// In Unity, Apply uploads the changed pixels to the GPU. Here it does nothing, because the
        /// pixels live only in this array.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG() => Png.Encode(w, h, format == TextureFormat.RGBA32, pixels);
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes the (blank) screen as a PNG of the screen size times superSize; as on mobile, a
        /// relative filename is under persistentDataPath.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            filename = Path.Combine(Application.persistentDataPath, filename);
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            var black = new byte[w * h * 4];
            for (int i = 3; i < black.Length; i += 4) black[i] = 255;
            File.WriteAllBytes(filename, Png.Encode(w, h, false, black));
        }
    }

    /// <summary>
    /// PNG encoding of RGBA pixels stored bottom row first.
    /// </summary>
    static class Png
    {
        static readonly uint[] crcTable = new uint[256];

        static Png()
        {
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                crcTable[n] = c;
            }
        }

        internal static byte[] Encode(int w, int h, bool alpha, byte[] rgba)
        {
            int channels = alpha ? 4 : 3;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + w * channels];
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                        Buffer.BlockCopy(rgba, (y * w + x) * 4, row, 1 + x * channels, channels);
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, (uint)w);
            BigEndian(header, 4, (uint)h);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            data.CopyTo(b, 8);
            uint c = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++) c = crcTable[(c ^ b[i]) & 0xFF] ^ (c >> 8);
            BigEndian(b, 8 + data.Length, c ^ 0xFFFFFFFF);
            s.Write(b, 0, b.Length);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }
}
