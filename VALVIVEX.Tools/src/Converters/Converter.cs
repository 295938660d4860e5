/*
 * Converts between text, byte arrays, .NET streams and COM IStream objects. StringAdaptor keeps
 * text or bytes in a MemoryStream and can copy them into an IStream. Converter handles UTF-8 text
 * and BZip2 (de)compression itself and passes its XML, JSON and IStream conversions to
 * StreamConverterHelper and XmlHelpers; its byte-array overloads wrap the input in a MemoryStream
 * and call the matching stream overload. StreamAdaptor goes the other way and shows a COM IStream
 * as a forward-only .NET Stream. Most methods here catch every exception, write it to Trace and
 * return null, an empty array or an empty string, so an empty result can mean failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using valvivex.lib.Converters;
using VALVIVEX.Tools.Helpers;
using ICSharpCode.SharpZipLib.BZip2;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Converters {
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class StringAdaptor : Stream {
        private MemoryStream inner { get; set; }

        public StringAdaptor() {
            this.inner = new MemoryStream();
        }

        /// <summary>
        /// StreamWriter's default encoding here is UTF-8 without a byte order mark. The flush
        /// pushes the bytes into the memory stream, and resetting Position to 0 lets the first read
        /// start at the text's beginning; without it, reads and ToString would find nothing.
        /// </summary>
        public StringAdaptor(string value) : this() {
            StreamWriter writer = new StreamWriter(this.inner);
            writer.Write(value);
            writer.Flush();
            this.Position = 0;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so the memory stream sits
        /// directly over the caller's array. Its length is fixed at the array length, and a null
        /// array throws from the MemoryStream constructor.
        /// </summary>
        public StringAdaptor(byte[] value) {
            this.inner = new MemoryStream(value);
        }

        public override bool CanRead {
            get { return this.inner.CanRead; }
        }

        public override bool CanSeek {
            get { return this.inner.CanSeek; }
        }

        public override bool CanWrite {
            get { return this.inner.CanWrite; }
        }

        public override long Length {
            get { return this.inner.Length; }
        }

        public override long Position {
            get { return this.inner.Position; }
            set { this.inner.Position = value; }
        }

        public override void Flush() {
            this.inner.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count) {
            return this.inner.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin) {
            return this.inner.Seek(offset, origin);
        }

        public override void SetLength(long value) {
            this.inner.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count) {
            this.inner.Write(buffer, offset, count);
        }

        /// <summary>
        /// Reads from the current position to the end, so it returns the whole text only when the
        /// position is 0, as it is right after construction. The reader is not disposed, so the
        /// inner stream stays open, but its position ends at the end. Unlike Converter, a failure
        /// gives null.
        /// </summary>
        public override string ToString() {
            try {
                return new StreamReader(this.inner).ReadToEnd();
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Copies the inner memory stream into an IStream the caller already owns; the bool comes
        /// from the helper.
        /// </summary>
        public bool ToIStream(IStream outStream) {
            return StreamConverterHelper.ToIStream(outStream, this.inner);
        }

        /// <summary>
        /// Creates an empty IStream, fills it from the inner stream and returns it; the helper's
        /// success flag is not passed back.
        /// </summary>
        public IStream ToIStream() {
            IStream result = StreamConverterHelper.EmptyIStream();
            StreamConverterHelper.ToIStream(result, this.inner);
            return result;
        }
    }



    /// <summary>
    /// Převádí naměstnatelný objekt na jinou podobu naměstnatelného objektu
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Converter : IConverter_v2 {
        /// <summary>
        /// Converter holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        /// Převede text do pole bytů
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>Pole bytů</returns>
        public byte[] ToBytes(string text) {
            try {
                // Encoding.UTF8.GetBytes adds no byte order mark; a null string throws
                // ArgumentNullException, which the catch turns into an empty array.
                return Encoding.UTF8.GetBytes(text);
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Komprimuje data v poli bytů ve formátu BZip2
        /// </summary>
        /// <param name="bytes">Data v poli bytů</param>
        /// <returns>Komprimovaná data v poli bytů</returns>
        public byte[] CompressBytesToBz2Bytes(byte[] bytes) {
            try {
                // A null array makes the MemoryStream constructor throw, which ends up as an empty
                // array.
                using (MemoryStream inStream = new MemoryStream(bytes)) {
                    return this.CompressStreamToBz2Bytes(inStream);
                }
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Komprimuje data obsažená ve streamu do pole bytů ve formátu BZip2
        /// </summary>
        /// <param name="stream">Stream s daty</param>
        /// <returns>Pole bytů obsahující komprimovaná data</returns>
        public byte[] CompressStreamToBz2Bytes(Stream stream) {
            try {
                using (MemoryStream outStream = new MemoryStream()) {
                    // Compression reads the source from its current position to its end. False
                    // means neither stream is closed by SharpZipLib, so the caller's stream stays
                    // usable; 9 is the largest BZip2 block size (900 KB blocks).
                    BZip2.Compress(stream, outStream, false, 9);
                    outStream.Flush();
                    // MemoryStream.ToArray still works after Close, so closing before copying out
                    // the bytes is allowed.
                    outStream.Close();

                    return outStream.ToArray();
                }
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Dekomprimuje data v poli bytů ve formátu BZip2
        /// </summary>
        /// <param name="bz2Bytes">Komprimovaná data v poli bytů</param>
        /// <returns>Dekomprimovaná data v poli bytů</returns>
        public byte[] DecompressBz2BytesToBytes(byte[] bz2Bytes) {
            try {
                // Same wrapping as CompressBytesToBz2Bytes; corrupt or null input ends as an empty
                // array.
                using (MemoryStream inStream = new MemoryStream(bz2Bytes)) {
                    return this.DecompressBz2StreamToBytes(inStream);
                }
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// Dekomprimuje data obsažená ve streamu do pole bytů ve formátu BZip2
        /// </summary>
        /// <param name="bz2Stream">Stream s komprimovanými daty</param>
        /// <returns>Pole bytů obsahující dekomprimovaná data</returns>
        public byte[] DecompressBz2StreamToBytes(Stream bz2Stream) {
            try {
                using (MemoryStream outStream = new MemoryStream()) {
                    // Decompresses the whole BZip2 stream and leaves both streams open. Corrupt
                    // data throws, and the catch returns an empty array, which looks the same as
                    // valid data that decompresses to nothing.
                    BZip2.Decompress(bz2Stream, outStream, false);
                    outStream.Flush();
                    outStream.Close();

                    return outStream.ToArray();
                }
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return new byte[0];
            }
        }

        /// <summary>
        /// This and the members down to EmptyIStream only forward to StreamConverterHelper, so
        /// their null and error handling is the helper's.
        /// </summary>
        public XmlDocument ToXmlDocument(Stream inner) {
            return StreamConverterHelper.ToXmlDocument(inner);
        }

        /// <summary>
        /// removeRootName is handed to the helper unchanged; by default it is null.
        /// </summary>
        public JObject ToJson(Stream inner, string removeRootName = null) {
            return StreamConverterHelper.ToJson(inner, removeRootName);
        }



        public IStream ToIStream(string inString) {
            return StreamConverterHelper.ToIStream(inString);
        }

        public bool ToIStream(IStream outStream, string inString) {
            return StreamConverterHelper.ToIStream(outStream, inString);
        }

        public bool ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, System.IO.MemoryStream inStream) {
            return StreamConverterHelper.ToIStream(outStream, inStream);
        }

        public bool ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, byte[] data) {
            return StreamConverterHelper.ToIStream(outStream, data);
        }

        public System.Runtime.InteropServices.ComTypes.IStream EmptyIStream() {
            return StreamConverterHelper.EmptyIStream();
        }

        public string ToString(byte[] bytes) {
            try {
                // A null array throws in the MemoryStream constructor and gives an empty string.
                using (MemoryStream inStream = new MemoryStream(bytes)) {
                    return this.ToString(inStream);
                }
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        public string ToString(Stream stream) {
            try {
                // The reader still checks for a byte order mark before it falls back to UTF-8, and
                // it reads from the stream's current position. It is not disposed, so the caller's
                // stream stays open, positioned at its end; a second call returns an empty string.
                return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        public Stream ToStream(System.Runtime.InteropServices.ComTypes.IStream inStream) {
            return StreamConverterHelper.ToStream(inStream);
        }

        public String ToString(System.Runtime.InteropServices.ComTypes.IStream inStream) {
            return StreamConverterHelper.ToString(inStream);
        }


        public JObject ToJObject(Stream stream) {
            // Same helper as ToJson, but with no root-removal argument.
            return StreamConverterHelper.ToJson(stream);
        }

        public XmlDocument ToXmlDocument(System.Runtime.InteropServices.ComTypes.IStream inStream) {
            return StreamConverterHelper.ToXmlDocument(inStream);
        }

        public XDocument ToXDocument(XmlDocument xmlDocument) {
            return StreamConverterHelper.ToXDocument(xmlDocument);
        }

        public XmlDocument TagNameToLower(XmlDocument value) {
            return XmlHelpers.TagNameToLower(value);
        }

        public XmlDocument TagNameToLower(XmlNode value) {
            // The node overload also returns a whole XmlDocument, built by XmlHelpers.
            return XmlHelpers.TagNameToLower(value);
        }

        public XmlDocument ToXmlDocument(XDocument xDocument, bool insertDeclaration) {
            return XmlHelpers.ToXmlDocument(xDocument, insertDeclaration);
        }
    }

    /// <summary>
    /// Forward-only Stream over a COM IStream. CanSeek is false, and Length, Position and SetLength
    /// throw NotSupportedException, so consumers such as StreamReader must read it sequentially.
    /// </summary>
    public class StreamAdaptor : System.IO.Stream {
        private System.Runtime.InteropServices.ComTypes.IStream inner;

        public StreamAdaptor(System.Runtime.InteropServices.ComTypes.IStream stream) {
            this.inner = stream;
        }

        public override bool CanRead {
            get { return true; }
        }

        public override bool CanSeek {
            get { return false; }
        }

        public override bool CanWrite {
            get { return true; }
        }

        public override long Length {
            get { throw new System.NotSupportedException(); }
        }

        public override long Position {
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }

        public override void Flush() {
            try {
                // Writes zero bytes and then commits with flag 0, the default commit mode. Any COM
                // error is only traced, so Flush never throws.
                inner.Write(new byte[0], 0, IntPtr.Zero);
                inner.Commit(0);
            } catch(Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// IStream.Read has no offset parameter and always fills the buffer from index 0, which is
        /// why a nonzero offset is rejected.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) {
            if (offset != 0) {
                throw new ArgumentException("musi byt nula", "offset");
            }
            // The COM call reports how many bytes it read through a native int pointer. The
            // pointer is allocated here, zeroed, and freed in the finally block even when Read
            // throws.
            var readbytes = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));
            System.Runtime.InteropServices.Marshal.WriteInt32(readbytes, 0);
            // The whole buffer is cleared so that the zero-byte search below finds where the new
            // data ends.
            System.Array.Clear(buffer, 0, buffer.Length);
            int bytesRead;
            try {
                this.inner.Read(buffer, count, readbytes);
                bytesRead = System.Runtime.InteropServices.Marshal.ReadInt32(readbytes);
            } finally {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(readbytes);
            }
            // If the stream reports 0 bytes, the count is taken as the index of the first zero
            // byte. Example: an 8-byte buffer holding "abc" gives 3. An untouched, all-zero buffer
            // gives 0, which StreamReader treats as end of stream. A buffer with no zero byte
            // counts as full.
            if (bytesRead == 0) {
                bytesRead = System.Array.IndexOf(buffer, (byte)0);
                if (bytesRead == -1) {
                    bytesRead = buffer.Length;
                }
            }
            return bytesRead;
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin) {
            // Maps SeekOrigin to the COM seek origins 0 (start), 1 (current) and 2 (end).
            int streamOrigin;
            switch (origin) {
                case System.IO.SeekOrigin.Begin:
                    streamOrigin = 0;
                    break;

                case System.IO.SeekOrigin.Current:
                    streamOrigin = 1;
                    break;

                case System.IO.SeekOrigin.End:
                    streamOrigin = 2;
                    break;

                default:
                    throw new ArgumentException("Neplatný parametr origin", "origin");
            }
            // A null position pointer means the COM stream writes back no new position, so the
            // value returned is IntPtr.Zero converted, that is 0.
            IntPtr position = IntPtr.Zero;
            this.inner.Seek(offset, streamOrigin, position);
            return position.ToInt64();
        }

        public override void SetLength(long value) {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// IStream.Write also always starts at index 0, so a nonzero offset is handled by first
        /// copying the count bytes that follow it into a new array. A count of 0 writes nothing. A
        /// null pointer is passed for the written-byte count, so that count is never checked.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count) {
            if (count > 0) {
                // Zapíší se jen potřebné bajty
                if (offset > 0) {
                    byte[] buffer2 = new byte[count];
                    Array.Copy(buffer, offset, buffer2, 0, buffer2.Length);
                    this.inner.Write(buffer2, buffer2.Length, IntPtr.Zero);
                } else {
                    this.inner.Write(buffer, count, IntPtr.Zero);
                }
            }
        }

        public override string ToString() {
            try {
                // Reads as UTF-8 through this adaptor from the COM stream's current position to
                // its end, so the text is used up; a failure gives an empty string.
                return new StreamReader(this, Encoding.UTF8).ReadToEnd();
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return string.Empty;
            }
        }
    }
}
