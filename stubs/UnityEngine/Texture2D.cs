// Stands in for Unity's UnityEngine.Texture2D: keeps the size and, when it came from a file or download,
// the encoded image; headless, so pixels read from the screen are black.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        byte[] encoded;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and the mipmap flag are ignored, unlike Unity, which allocates the texture in
        /// that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        internal Texture2D() : this(8, 8) { }

        // An image as downloaded or found under Resources; the size is read from a PNG header.
        internal Texture2D(byte[] image) : this(8, 8)
        {
            encoded = image;
            // A JPEG or other non-PNG image keeps the 8x8 size, where Unity reports its real size.
            if (IsPng(image) && image.Length >= 24)
            {
                width = (image[16] << 24) | (image[17] << 16) | (image[18] << 8) | image[19];
                height = (image[20] << 24) | (image[21] << 16) | (image[22] << 8) | image[23];
            }
        }

        /// <summary>
        /// Apply and Compress do nothing here, while in Unity they upload or compress the pixels.
        /// </summary>
        public void Apply() { }
        public void Compress(bool highQuality) { }
        public void ReadPixels(Rect source, int destX, int destY) { }

        public byte[] EncodeToPNG()
        {
            if (IsPng(encoded)) return (byte[])encoded.Clone();
            // A black RGB image of this size.
            int w = Math.Max(width, 1), h = Math.Max(height, 1);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] ihdr = new byte[13];
            Put(ihdr, 0, w); Put(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 3];
                for (int y = 0; y < h; y++) zs.Write(row);
            }
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static bool IsPng(byte[] b) { return b != null && b.Length > 8 && b[0] == 137 && b[1] == 80 && b[2] == 78 && b[3] == 71; }

        static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Put(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            byte[] tail = new byte[4];
            Put(tail, 0, (int)~crc);
            s.Write(head); s.Write(data); s.Write(tail);
        }
    }
}
