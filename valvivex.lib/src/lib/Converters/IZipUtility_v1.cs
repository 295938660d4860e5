/*
 * Adds gzip packing and unpacking of byte arrays, unzipping bytes, and extracting a zip file to a
 * folder, with an overload that takes a deleteAfterExtract flag.
 */
using System;

namespace valvivex.lib.Converters
{
    public interface IZipUtility_v1 : IZipUtility, IDisposable
    {
        byte[] Gzip(byte[] raw);
        byte[] UnGzip(byte[] gzipped);
        byte[] UnZip(byte[] zipped);
        bool ExtractToPath(string zipFile, string targetPath);
        bool ExtractToPath(string zipFile, string targetPath, bool deleteAfterExtract);
    }
}
