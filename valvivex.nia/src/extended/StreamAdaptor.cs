/*
 * Wraps a COM IStream as a .NET Stream so that XmlDocument, XmlReader and StreamReader can read
 * from it and byte arrays can be written into it. Reads, writes, seeks and flushes are forwarded
 * straight to the wrapped stream. Length, Position and SetLength throw, and CanSeek is false.
 * CreateFromIStream bypasses the wrapper for objects that cast to NETMSXML2.DOMDocument: it
 * reparses their xml text into an in-memory stream. IsDOMDocument reuses the interface probe in
 * XMLDOMDocumentManipulator.
 */
using valvivex.nia.logger;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.nia.extended
{
    [ComVisible(false)]
    public class StreamAdaptor : Stream
    {
        /// <summary>
        /// COM stream that every read, write, seek and commit is sent to; set once by the
        /// constructor.
        /// </summary>
        private IStream inner;

        public static Stream CreateFromIStream(IStream stream)
        {
            if (stream == null)
            {
                throw new ArgumentException("Parametr stream nemůže být null.");
            }


            NETMSXML2.DOMDocument xmlStream = stream as NETMSXML2.DOMDocument;
            // For a DOM document object its xml text is used instead of reading it as a byte
            // stream; an empty xml string leaves the XmlDocument without content.
            if (xmlStream != null)
            {
                XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null };
                if (!string.IsNullOrEmpty(xmlStream.xml))
                    xmlDocument.LoadXml(xmlStream.xml);
                Stream newStream = new MemoryStream();
                xmlDocument.Save(newStream);
                // Save leaves the position at the end, so it is rewound for the caller to read
                // from the start.
                newStream.Position = 0;

                return newStream;
            }

            return new StreamAdaptor(stream);
        }

        public static bool IsDOMDocument(IStream stream)
        {
            XMLDOMDocumentManipulator manipulator = new XMLDOMDocumentManipulator(stream);
            return manipulator.IsXMLDOMDocumentSupported();
        }


        public StreamAdaptor(IStream stream)
        {
            this.inner = stream;
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override void Flush()
        {
            // Commit with flags 0 is the default IStream commit mode.
            this.inner.Commit(0);
        }

        public override long Length => throw new NotImplementedException();

        public override long Position { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }


        public override int Read(byte[] buffer, int offset,
            int count)
        {
            // Only offset 0 is accepted because IStream.Read always fills the array from its first
            // element, count bytes at most.
            if (offset != 0)
                throw new ArgumentException(
                    "musi byt nula",
                    "offset");

            int result = 0;
            // Unmanaged int that receives the byte count from the COM call. It is zeroed so that
            // an implementation which never writes it leaves 0, and it is freed in finally even
            // when Read throws.
            IntPtr bytesRead = Marshal.AllocHGlobal(sizeof(int));
            Marshal.WriteInt32(bytesRead, 0);

            // Initialize the buffer.
            Array.Clear(buffer, 0, buffer.Length);

            try
            {
                inner.Read(buffer, count, bytesRead);
                result = Marshal.ReadInt32(bytesRead);
                // Where the stream reports no count, the length is taken as the index of the first
                // zero byte, or as the whole buffer, which is why the buffer is cleared first. At
                // end of stream nothing is written and 0 is returned.
                if (result == 0)
                {
                    result = Array.IndexOf(buffer, (byte)0);
                    if (result == -1)
                    {
                        // The buffer isn't null-terminated so we want the entire length.
                        result = buffer.Length;
                    }
                }
            }
            catch (Exception e)
            {
                // When the inner read throws, result is still 0, so the exception is logged and
                // the caller sees end of stream.
                Logger.Exception(e, true);
            }
            finally
            {
                Marshal.FreeHGlobal(bytesRead);
            }

            return result;
        }



        public override long Seek(long offset, SeekOrigin origin)
        {
            int nOrigin;

            switch (origin)
            {
                case SeekOrigin.Begin:
                    // 0, 1 and 2 are the IStream seek origins for start, current position and end.
                    nOrigin = 0;
                    break;
                case SeekOrigin.Current:
                    nOrigin = 1;
                    break;
                case SeekOrigin.End:
                    nOrigin = 2;
                    break;
                default:
                    throw new ArgumentException(
                        "Neplatný parametr origin",
                        "origin");
            }

            IntPtr position = new IntPtr();
            inner.Seek(offset, nOrigin, position);

            return position.ToInt64();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // This method will write bytes into the IStream object.
            if (count > 0)
            {
                // IStream.Write always starts at index 0, so for a non-zero offset the count bytes
                // from offset are copied first. For example, offset 4 and count 10 copies
                // buffer[4] to buffer[13] into a 10-byte array. The IntPtr.Zero argument means the
                // written byte count is not reported.
                if (offset > 0)
                {
                    // We will create a new array because the size may
                    // need to be different.
                    byte[] newBuffer = new byte[count];
                    Array.Copy(buffer, offset, newBuffer, 0, newBuffer.Length - 0);

                    this.inner.Write(newBuffer, newBuffer.Length, IntPtr.Zero);
                }
                else
                {
                    this.inner.Write(buffer, count, IntPtr.Zero);
                }
            }
        }
    }


}
