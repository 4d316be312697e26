/*
 * Compresses UTF-8 text or byte arrays into raw Deflate data, with no zip header, and restores
 * them. Compression and decompression each work through in-memory streams.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GSys
{
    /// <summary>
    /// Deflate compression of texts (UTF-8) and byte arrays for GSysByteArray. A level of 0 stores
    /// fastest, any other level compresses best.
    /// </summary>
    public static class ZipUtil
    {
        public static byte[] CompressZip(string s, int level)
        {
            return Zip(Encoding.UTF8.GetBytes(s), level);
        }

        public static byte[] Zip(byte[] b, int level)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The Deflate stream must be disposed before ToArray so its final block is
                // written. Disposing it also closes ms, but ToArray still works on a closed
                // MemoryStream.
                using (DeflateStream ds = new DeflateStream(ms, level == 0 ? CompressionLevel.Fastest : CompressionLevel.Optimal))
                    ds.Write(b, 0, b.Length);
                return ms.ToArray();
            }
        }

        public static byte[] UnzipToBytes(byte[] b)
        {
            using (MemoryStream src = new MemoryStream(b))
            using (DeflateStream ds = new DeflateStream(src, CompressionMode.Decompress))
            using (MemoryStream dst = new MemoryStream())
            {
                // CopyTo reads until the Deflate data ends, so the output grows to the full
                // uncompressed length.
                ds.CopyTo(dst);
                return dst.ToArray();
            }
        }

        public static string UncompressZip(byte[] b)
        {
            return Encoding.UTF8.GetString(UnzipToBytes(b));
        }

        public static char[] UnzipToChars(byte[] b)
        {
            // Decodes the same UTF-8 bytes as UncompressZip, but returns a char array instead of a
            // string.
            return Encoding.UTF8.GetChars(UnzipToBytes(b));
        }
    }
}
