/*
 * Extends IConverter with bzip2 compression between bytes and streams, filling or returning COM
 * IStream objects from text, bytes or a MemoryStream, and reading bytes or streams back as strings
 * or an XmlDocument.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.Converters
{
    public interface IConverter_v1 : IConverter, IDisposable
    {
        byte[] CompressBytesToBz2Bytes(byte[] bytes);
        byte[] CompressStreamToBz2Bytes(Stream stream);
        byte[] DecompressBz2BytesToBytes(byte[] bz2Bytes);
        byte[] DecompressBz2StreamToBytes(Stream bz2Stream);
        IStream ToIStream(string inString);
        IStream EmptyIStream();
        /// <summary>
        /// These overloads write into a stream the caller already holds and return bool, while
        /// ToIStream(string) and EmptyIStream return an IStream instead.
        /// </summary>
        bool ToIStream(IStream outStream, Byte[] data);
        bool ToIStream(IStream outStream, MemoryStream inStream);
        bool ToIStream(IStream outStream, string inString);
        string ToString(byte[] bytes);
        string ToString(Stream stream);
        byte[] ToBytes(string text);
        XmlDocument ToXmlDocument(Stream inner);
    }
}
