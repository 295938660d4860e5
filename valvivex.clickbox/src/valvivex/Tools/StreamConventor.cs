using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;

namespace valvivex.Tools
{
    /// <summary>
    /// Converts the host's COM streams (IStream) to text and back. Reads and writes the stream itself
    /// from its start, so any IStream the host hands in works.
    /// </summary>
    [ComVisible(false)]
    public static class StreamConventor
    {
        private const int STREAM_SEEK_SET = 0;

        public static string ToStr(IStream inStream)
        {
            if (inStream == null) return null;
            byte[] data = ReadAll(inStream);
            if (data.Length == 0) return string.Empty;
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }

        public static void ToIStream(string text, IStream outStream)
        {
            if (outStream == null) return;
            byte[] data = string.IsNullOrEmpty(text) ? new byte[0] : Encoding.UTF8.GetBytes(text);
            outStream.Seek(0, STREAM_SEEK_SET, IntPtr.Zero);
            outStream.SetSize(0);
            if (data.Length > 0) outStream.Write(data, data.Length, IntPtr.Zero);
            outStream.Seek(0, STREAM_SEEK_SET, IntPtr.Zero);
        }

        public static void ToIStream(XmlDocument xml, IStream outStream)
        {
            ToIStream(xml?.OuterXml, outStream);
        }

        /// <summary>The stream's text for the log; the stream is left at its start for the next reader.</summary>
        public static string KlonIStream(ref IStream source)
        {
            return ToStr(source);
        }

        private static byte[] ReadAll(IStream stream)
        {
            stream.Seek(0, STREAM_SEEK_SET, IntPtr.Zero);
            var result = new MemoryStream();
            var buffer = new byte[8192];
            IntPtr read = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                while (true)
                {
                    stream.Read(buffer, buffer.Length, read);
                    int count = Marshal.ReadInt32(read);
                    if (count <= 0) break;
                    result.Write(buffer, 0, count);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(read);
            }
            stream.Seek(0, STREAM_SEEK_SET, IntPtr.Zero);
            return result.ToArray();
        }
    }
}
