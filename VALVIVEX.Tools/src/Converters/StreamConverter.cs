using ICSharpCode.SharpZipLib.BZip2;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace VALVIVEX.Tools.Converters
{
    /// <summary>
    /// Provides methods to convert strings, bytes and streams.
    /// </summary>
    /// <remarks>Any suppressed exception <see cref="Exception"/> will be traced by <see cref="Trace"/>.</remarks>
    public class StreamConverter
    {
        /// <summary>
        /// Convert a <see cref="string"/> to a real bytes.
        /// </summary>
        public byte[] ConvertStringToBytes(string text)
        {
            try
            {
                // A null text throws, so null and "" both give a zero-length array.
                return Encoding.UTF8.GetBytes(text);
            }
            catch (Exception exception)
            {
                // Only the message is traced, so the stack trace is lost.
                Trace.WriteLine(exception.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Convert UTF-8 bytes to a <see cref="string"/>.
        /// </summary>
        public string ConvertBytesToString(byte[] bytes)
        {
            try
            {
                // A null array throws here and ends up as an empty string.
                using (var stream = new MemoryStream(bytes))
                {
                    return ConvertStreamToString(stream);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Convert a <see cref="Stream"/> to a <see cref="string"/>.
        /// </summary>
        /// <param name="stream">An input stream.</param>
        /// <returns>A string</returns>
        public string ConvertStreamToString(Stream stream)
        {
            try
            {
                // The reader is not disposed, so the caller keeps ownership of the stream. UTF-8
                // is the fallback, and a byte order mark at the start still overrides it.
                return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Convert a bytes string(pure bytes format) to BZip2 compressed bytes.
        /// </summary>
        public byte[] CompressBytesToBz2Bytes(byte[] bytes)
        {
            try
            {
                // The wrapper stream is disposed once compression has read it to the end.
                using (var stream = new MemoryStream(bytes))
                {
                    return CompressStreamToBz2Bytes(stream);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Convert a <see cref="Stream"/> to BZip2 compressed bytes.
        /// </summary>
        /// <param name="stream">An input stream.</param>
        /// <returns>Bytes compressed by BZip2.</returns>
        public byte[] CompressStreamToBz2Bytes(Stream stream)
        {
            try
            {
                byte[] bytes;
                using (var memory = new MemoryStream())
                {
                    // The false leaves the input stream open for the caller to dispose. Block size
                    // 9 is the largest BZip2 allows, trading memory for ratio.
                    BZip2.Compress(stream, memory, false, 9);
                    memory.Flush();
                    memory.Close();
                    // MemoryStream.ToArray still works after Close, so the buffer can be copied
                    // after the stream is closed; moving this read ahead of Close gives the same
                    // bytes.
                    bytes = memory.ToArray();
                }
                return bytes;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Convert a bzip2 compressed bytes.
        /// </summary>
        public byte[] DecompressBz2BytesToBytes(byte[] bz2Bytes)
        {
            try
            {
                // An empty or null input array throws in the decompressor or constructor, so the
                // result is an empty array.
                using (var stream = new MemoryStream(bz2Bytes))
                {
                    return DecompressBz2StreamToBytes(stream);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Convert a <see cref="Stream"/> to unpacked bytes.
        /// </summary>
        /// <param name="bz2Stream">An input BZip2 stream.</param>
        /// <returns>Bytes uncompressed by BZip2.</returns>
        public byte[] DecompressBz2StreamToBytes(Stream bz2Stream)
        {
            try
            {
                byte[] bytes;
                using (var memory = new MemoryStream())
                {
                    // The false keeps bz2Stream open. Corrupt or non-BZip2 input throws here, and
                    // the caller then gets an empty array that looks the same as a valid empty
                    // payload.
                    BZip2.Decompress(bz2Stream, memory, false);
                    memory.Flush();
                    memory.Close();
                    bytes = memory.ToArray();
                }
                return bytes;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return new byte[0];
            }
        }
    }
}
