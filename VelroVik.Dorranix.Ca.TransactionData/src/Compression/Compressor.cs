/*
 * Compresses and expands byte arrays as Deflate or GZip at a fixed level, or passes them through
 * when the mode is None. Compress and Decompress both build their streams through CreateStream,
 * which picks GZip for GZip and Deflate for every other mode, and compresses only when it is given
 * a level.
 */
using System.IO;
using System.IO.Compression;

namespace VelroVik.Framework.Compression
{
    /// <summary>
    /// Compresses and decompresses byte arrays in the given mode.
    /// </summary>
    public class Compressor
    {
        private readonly CompressionMode mode;
        private readonly CompressionLevel level;

        public Compressor(CompressionMode mode, CompressionLevel level)
        {
            this.mode = mode;
            this.level = level;
        }

        public byte[] Compress(byte[] data)
        {
            // None returns the caller's own array, not a copy.
            if (mode == CompressionMode.None)
                return data;

            using (MemoryStream output = new MemoryStream())
            {
                // The cast keeps the number, so Fastest (1) becomes the framework's Fastest (1).
                // The stream must be disposed before ToArray, because it writes its last block
                // then.
                using (Stream stream = CreateStream(output, (System.IO.Compression.CompressionLevel)level))
                {
                    stream.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public byte[] Decompress(byte[] data)
        {
            if (mode == CompressionMode.None)
                return data;

            using (MemoryStream output = new MemoryStream())
            {
                // A null level makes CreateStream decompress.
                using (Stream stream = CreateStream(new MemoryStream(data), null))
                {
                    stream.CopyTo(output);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// A compressing stream over the target when a level is given, else a decompressing one.
        /// </summary>
        private Stream CreateStream(Stream stream, System.IO.Compression.CompressionLevel? compressionLevel)
        {
            if (mode == CompressionMode.GZip)
            {
                return compressionLevel.HasValue
                    ? new GZipStream(stream, compressionLevel.Value)
                    : new GZipStream(stream, System.IO.Compression.CompressionMode.Decompress);
            }
            return compressionLevel.HasValue
                ? new DeflateStream(stream, compressionLevel.Value)
                : new DeflateStream(stream, System.IO.Compression.CompressionMode.Decompress);
        }
    }
}
