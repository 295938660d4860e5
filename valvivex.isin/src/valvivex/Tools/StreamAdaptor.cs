using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.isin.logger;
using NETMSXML2;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace valvivex.Tools
{
    /// <summary>
    /// Třída implementuje převod IStream na System.IO.Stream
    /// </summary>
    [ComVisible(false)]
    public class StreamAdaptor : System.IO.Stream
    {
        /// <summary>
        /// COM stream wrapped as a forward-only System.IO.Stream. Length and Position are
        /// unsupported, and CanSeek reports false.
        /// </summary>
        private readonly IStream inner;
        /// <summary>
        /// Vytvoření streamu z IStream
        /// </summary>
        /// <param name="stream">IStream ze kterého se čítá</param>
        /// <returns>Vrací stream</returns>
        /// <exception cref="ArgumentException">Parametr stream nemůže být null</exception>
        public static System.IO.Stream CreateFromIStream(IStream stream)
        {
            if (stream == null)
            {
                throw new ArgumentException("Parametr stream nemůže být null.");
            }
            // A DOMDocument is re-serialized through XmlDocument into a memory stream and is not
            // wrapped. An empty xml string produces an empty XmlDocument.
            if (stream is DOMDocument doc)
            {
                XmlDocument xdoc = new XmlDocument()
                {
                    XmlResolver = null
                };
                if (!string.IsNullOrEmpty(doc.xml))
                {
                    xdoc.LoadXml(doc.xml);
                }
                System.IO.Stream result = new System.IO.MemoryStream();
                xdoc.Save(result);
                result.Position = 0;
                return result;
            }
            return new StreamAdaptor(stream);
        }

        public StreamAdaptor(IStream stream)
        {
            inner = stream;
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override void Flush()
        {
            // Zero is the default commit flag, passed through to the COM stream.
            inner.Commit(0);
        }
        public override long Length => throw new NotSupportedException();

        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Čtení dat ze streamu
        /// </summary>
        /// <param name="buffer">pole bytů do kterého se budou ukládat načtené byty ze streamu</param>
        /// <param name="offset"> musi byt 0</param>
        /// <param name="count">maximální počet bytů pro načtení</param>
        /// <returns>Vrací skutečný počet načtených bytů</returns>
        /// <exception cref="ArgumentException">parametr <paramref name="offset"/>.musi byt nula </exception>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // IStream.Read has no offset parameter and always fills from index 0, so any other
            // offset is refused.
            if (offset != 0)
            {
                throw new ArgumentException("musi byt nula", nameof(offset));
            }
            int result = 0;
#pragma warning disable S1854 // Unused assignments should be removed
            IntPtr pRead = Marshal.AllocHGlobal(sizeof(int));
            Marshal.WriteInt32(pRead, 0);
#pragma warning restore S1854 // Unused assignments should be removed
            // The whole buffer is cleared first because the byte count can be taken from the
            // position of the first zero byte below.
            Array.Clear(buffer, 0, buffer.Length);
            try
            {
                inner.Read(buffer, count, pRead);
                result = Marshal.ReadInt32(pRead);
                // No count came back from the COM call. The length is the index of the first zero
                // byte, so 100 bytes read into a cleared 4096-byte buffer gives 100.
                if (result == 0)
                {
                    result = Array.IndexOf(buffer, (byte)0);
                    // Ochrana před přetečením pole, pokud nenalezl nulu vrací hodnotu mimo rozsah pole. Prototyp: HttpConnection.Read
                    if (result == -1)
                    {
                        result = buffer.Length;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. The caller gets whatever count was set
                // before the failure.
                isin.logger.Logger.Exception(ex, false);
            }
            finally
            {
                Marshal.FreeHGlobal(pRead);
            }
            return result;
        }
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            int streamSeek;
            // Maps SeekOrigin to the COM STREAM_SEEK values 0 (set), 1 (current) and 2 (end).
            switch (origin)
            {
                case System.IO.SeekOrigin.Begin:
                    streamSeek = 0;
                    break;
                case System.IO.SeekOrigin.Current:
                    streamSeek = 1;
                    break;
                case System.IO.SeekOrigin.End:
                    streamSeek = 2;
                    break;
                default:
                    throw new ArgumentException("Neplatný parametr origin", nameof(origin));
            }
            IntPtr retPtr = new IntPtr();
            inner.Seek(offset, streamSeek, retPtr);
            return retPtr.ToInt64();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count > 0)
            {
                // Only reached when count is positive, so an empty write does nothing. COM
                // Write takes no offset, which means a non-zero offset is handled by copying count
                // bytes from offset into a new array.
                if (offset > 0)
                {
                    byte[] correctBuffer = new byte[count];
                    Array.Copy(buffer, offset, correctBuffer, 0, correctBuffer.Length);
                    inner.Write(correctBuffer, correctBuffer.Length, IntPtr.Zero);
                }
                else
                {
                    inner.Write(buffer, count, IntPtr.Zero);
                }
            }
        }
    }
}
