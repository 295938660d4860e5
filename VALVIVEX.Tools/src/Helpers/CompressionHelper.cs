using System;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// GZip of byte arrays and ZIP archives (SharpZipLib) in memory and on disk.
    /// </summary>
    public static class CompressionHelper
    {
        public static byte[] Gzip(byte[] raw)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
                    gzip.Write(raw, 0, raw.Length);
                return output.ToArray();
            }
        }

        public static byte[] UnGzip(byte[] gzipped)
        {
            using (var gzip = new GZipStream(new MemoryStream(gzipped), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// The content of the first file in a ZIP archive, or null when the archive holds no file.
        /// </summary>
        public static byte[] UnZip(byte[] zipped)
        {
            using (var zip = new ZipInputStream(new MemoryStream(zipped)))
            {
                ZipEntry entry;
                while ((entry = zip.GetNextEntry()) != null)
                {
                    if (!entry.IsFile)
                        continue;
                    using (var output = new MemoryStream())
                    {
                        zip.CopyTo(output);
                        return output.ToArray();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts the archive into the folder (created when missing); false when it cannot be read.
        /// </summary>
        public static bool ExtractToPath(string zipFile, string targetPath, bool deleteAfterExtract)
        {
            try
            {
                Directory.CreateDirectory(targetPath);
                new FastZip().ExtractZip(zipFile, targetPath, null);
                if (deleteAfterExtract)
                    File.Delete(zipFile);
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                return false;
            }
        }
    }
}
