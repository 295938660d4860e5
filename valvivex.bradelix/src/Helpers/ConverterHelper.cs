using valvivex.lib;
using valvivex.lib.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.bradelix.Helpers;

/// <summary>
/// Helper na převod z IStream, ComInStream do stringu, streamu, jObectu, xmlu
/// </summary>
[ComVisible(false)]
public static class ConverterHelper
{
    /// <summary>
    /// Resolved on first use from the container. If the resolved converter is not IConverter_v2,
    /// this stays null and the lookup is repeated on every later access.
    /// </summary>
    private static IConverter_v2 _converter;
    private static IConverter_v2 converter
    {
        get
        {
            if (_converter == null)
            {
                if (new ValvivexContainer().Resolve<IConverter>() is IConverter_v2 convert_v2)
                {
                    _converter = convert_v2;
                }
            }
            return _converter;
        }
        // The setter lets another converter be put in place of the one from the container.
        set { _converter = value; }
    }

    #region CompressStreamToDeflate2 & decompression

    /// <summary>
    /// Komprese pole bytů do bzip2
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static byte[] CompressBytesToBz2Bytes(this byte[] bytes)
    {
        // Every wrapper below returns null (or false for the bool overloads) while no v2 converter
        // is available.
        return converter?.CompressBytesToBz2Bytes(bytes);
    }

    /// <summary>
    /// Komprese streamu do bzip2
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static byte[] CompressStreamToBz2Bytes(this Stream stream)
    {
        return converter?.CompressStreamToBz2Bytes(stream);
    }

    /// <summary>
    /// Dekomprimuje bz2 streamu to pole bytů
    /// </summary>
    /// <param name="bz2Bytes"></param>
    /// <returns></returns>
    public static byte[] DecompressBz2BytesToBytes(this byte[] bz2Bytes)
    {
        return converter?.DecompressBz2BytesToBytes(bz2Bytes);
    }

    /// <summary>
    /// Dekomprimuje bz2 streamu do pole bytů
    /// </summary>
    /// <param name="bz2Stream"></param>
    public static byte[] DecompressBz2StreamToBytes(this Stream bz2Stream)
    {
        return converter?.DecompressBz2StreamToBytes(bz2Stream);
    }

    #endregion CompressStreamToDeflate2 & decompression

    #region toIStream;IStream to [string,object,]

    /// <summary>
    /// Plní outStream vstupními daty
    /// </summary>
    public static IStream ToIStream(this string inString)
    {
        return converter?.ToIStream(inString);
    }

    /// <summary>
    /// Vrací prázdný stream
    /// </summary>
    /// <returns></returns>
    public static IStream EmptyIStream()
    {
        return converter?.EmptyIStream();
    }

    /// <summary>
    /// Plní outStream vstupními daty
    /// </summary>
    /// <example>
    /// try
    /// {
    ///     byte[] byteArray = Encoding.Unicode.GetBytes(inString);
    ///     // Write the string to the memory output stream.
    ///     memoryOutputStream.Write(byteArray, 0, inString.Length);
    ///     outStream.FromStream(memoryOutputStream);
    ///     return true;
    /// }
    /// catch
    /// { 
    /// }
    /// return false;
    /// </example>
    public static bool ToIStream(IStream outStream, byte[] data)
    {
        // Returns false both when the converter is missing and when it reports failure.
        return converter?.ToIStream(outStream, data) ?? false;
    }

    /// <summary>
    /// Plní outStream vstupními daty
    /// </summary>
    public static bool ToIStream(IStream outStream, MemoryStream inStream)
    {
        return converter?.ToIStream(outStream, inStream) ?? false;
    }

    /// <summary>
    /// Plní outStream vstupními daty
    /// </summary>
    public static bool ToIStream(IStream outStream, string inString)
    {
        return converter?.ToIStream(outStream, inString) ?? false;
    }

    /// <summary>
    /// Vrací string z bytů
    /// </summary>
    /// <param name="bytes"></param>
    public static string ToString(this byte[] bytes)
    {
        return converter?.ToString(bytes);
    }

    /// <summary>
    /// Vrací string ze streamu
    /// </summary>
    /// <param name="stream"></param>
    public static string ToString(this Stream stream)
    {
        return converter?.ToString(stream);
    }

    /// <summary>
    /// Convert string to UTF8
    /// </summary>
    /// <param name="text"></param>
    public static byte[] ToBytes(this string text)
    {
        return converter?.ToBytes(text);
    }

    /// <summary>
    /// Převádí stream na xmldocument
    /// </summary>
    /// <remarks>XmlReader.Create(inner).ReadContentAsObject().ToString()</remarks>
    /// <param name="inner"></param>
    /// <returns></returns>
    public static XmlDocument ToXmlDocument(this Stream inner)
    {
        return converter?.ToXmlDocument(inner);
    }

    /// <summary>
    /// Převádí string na xmldocument
    /// </summary>
    public static XmlDocument ToXmlDocument(this string xmlString)
    {
        // Returns null for empty text or text recognised as JSON, so callers can try JSON first
        // and then XML.
        if (xmlString.IsNullOrEmpty() || xmlString.IsJson())//je JSON
        {
            return null;
        }

        var doc = new XmlDocument();
        // Malformed XML throws XmlException; it is not turned into null.
        doc.LoadXml(xmlString);
        return doc;
    }

    /// <summary>
    /// Stažení dat z comtipes.IStream
    /// </summary>
    /// <param name="stream"></param>
    public static Stream ToStream(this IStream stream)
    {
        return converter?.ToStream(stream);
    }

    /// <summary>
    /// Stažení dat z comtipes.IStream
    /// </summary>
    /// <param name="stream"></param>
    public static string ToString(this IStream stream)
    {
        // A null stream gives null without touching the converter.
        return stream != null ? converter?.ToString(stream) : null;
    }

    /// <summary>
    /// Převádí stream na jObject
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>JObject</returns>
    public static JObject ToJObject(this Stream stream)
    {
        return converter?.ToJObject(stream);
    }

    /// <summary>
    /// Převádí xmldokument na xdocument
    /// </summary>
    /// <param name="xmlDocument"></param>
    public static XDocument ToXDocument(this XmlDocument xmlDocument)
    {
        return converter?.ToXDocument(xmlDocument);
    }

    /// <summary>
    /// Převádí comtipes.IStream na xmldocument
    /// </summary>
    /// <remarks>XmlReader.Create(inner).ReadContentAsObject().ToString()</remarks>
    /// <param name="stream"></param>
    public static XmlDocument ToXmlDocument(this IStream stream)
    {
        return converter?.ToXmlDocument(stream);
    }

    /// <summary>
    /// Převádí xdocument na xmldokument
    /// insertDeclaration als true
    /// </summary>
    /// <param name="xDocument"></param>
    public static XmlDocument ToXmlDocument(this XDocument xDocument)
    {
        // This overload always asks for the XML declaration to be inserted.
        return converter?.ToXmlDocument(xDocument, true);
    }

    /// <summary>
    /// Převádí xdocument na xmldokument
    /// </summary>
    /// <param name="xDocument"></param>
    public static XmlDocument ToXmlDocument(this XDocument xDocument, bool insertDeclaration)
    {
        return converter?.ToXmlDocument(xDocument, insertDeclaration);
    }

    /// <summary>
    /// Převede Tagy a Názvy atributů na malá písmena sub elementů
    /// </summary>
    public static XmlDocument TagNameToLower(this XmlDocument xmlDocument)
    {
        return converter?.TagNameToLower(xmlDocument);
    }

    /// <summary>
    /// Převede Tagy a Názvy atributů na malá písmena sub elementů
    /// </summary>
    public static XmlDocument TagNameToLower(this XmlNode xmlNode)
    {
        return converter?.TagNameToLower(xmlNode);
    }

    /// <summary>
    /// Převede Tagy a Názvy atributů na malá písmena sub elementů
    /// </summary>
    /// <param name="xmlString"></param>
    /// <returns>Vrací převedenz xml.OuterXml</returns>
    public static string TagNameToLower(this string xmlString)
    {
        var doc = new XmlDocument();
        // Parsing happens before the converter is checked, so malformed input throws even when no
        // converter is available.
        doc.LoadXml(xmlString);

        // Null when no converter is available or when the conversion returns null.
        return converter?.TagNameToLower(doc)?.OuterXml;
    }

    #endregion toIStreem & IStream to [string,object,]
}
