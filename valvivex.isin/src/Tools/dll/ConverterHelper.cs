/*
 * Static facade of extension methods that forward compression, stream, string and XML conversions
 * to one IConverter_v2 instance. That instance is resolved lazily from a ValvivexContainer and
 * cached in a static field shared by all callers. When no converter is available, each forwarding
 * method returns null, or false for the Boolean ToIStream overloads. The exceptions are
 * ToXmlDocument(string), which parses the text itself, and TagNameToLower(string), which parses
 * before forwarding.
 */
namespace valvivex.isin.Tools.dll
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using valvivex.isin.Tools.XmlHelper;
    using valvivex.lib;
    using valvivex.lib.Converters;
    using Newtonsoft.Json.Linq;

    [ComVisibleAttribute(false)]
    public static class ConverterHelper
    {
        private static IConverter_v2 _converter;
        private static IConverter_v2 converter
        {
            get
            {
                // While the cache is null, each access builds a new container and resolves again,
                // so a failed lookup is retried on every call.
                if (_converter == null)
                {
                    var valvivex = new ValvivexContainer();
                    var c = valvivex.Resolve<IConverter>();
                    // Only an IConverter that also implements IConverter_v2 is cached; any other
                    // result leaves the field null.
                    if (c is IConverter_v2 c_v2)
                    {
                        _converter = c_v2;
                    }
                }

                return _converter;
            }
            // The property is private, so only code in this class can replace or clear the cached
            // converter; setting it to null forces a fresh resolve on the next access.
            set
            {
                _converter = value;
            }
        }

        #region Compress
        public static byte[] CompressBytesToBz2Bytes(this byte[] bytes)
        {
            return converter?.CompressBytesToBz2Bytes(bytes) ?? null;
        }

        public static byte[] CompressStreamToBz2Bytes(this Stream stream)
        {
            return converter?.CompressStreamToBz2Bytes(stream) ?? null;
        }

        public static byte[] DecompressBz2BytesToBytes(this byte[] bz2Bytes)
        {
            return converter?.DecompressBz2BytesToBytes(bz2Bytes) ?? null;
        }

        public static byte[] DecompressBz2StreamToBytes(this Stream bz2Stream)
        {
            return converter?.DecompressBz2StreamToBytes(bz2Stream) ?? null;
        }

        #endregion

        #region Create
        public static IStream ToIStream(this String inString)
        {
            return converter?.ToIStream(inString) ?? null;
        }

        public static IStream EmptyIStream()
        {
            return converter?.EmptyIStream() ?? null;
        }

        /// <summary>
        /// The three Boolean overloads write into a stream the caller supplies, and they are plain
        /// static methods, not extensions.
        /// </summary>
        public static Boolean ToIStream(IStream outStream, byte[] data)
        {
            return converter?.ToIStream(outStream, data) ?? false;
        }

        public static Boolean ToIStream(IStream outStream, MemoryStream inStream)
        {
            return converter?.ToIStream(outStream, inStream) ?? false;
        }
        public static Boolean ToIStream(IStream outStream, String inString)
        {
            return converter?.ToIStream(outStream, inString) ?? false;
        }
        #endregion

        #region ToString
        /// <summary>
        /// Object.ToString is an instance method, so bytes.ToString() binds to it. This overload
        /// runs only when called as ConverterHelper.ToString(bytes), and the same holds for the
        /// Stream and IStream overloads.
        /// </summary>
        public static String ToString(this byte[] bytes)
        {
            return converter?.ToString(bytes) ?? null;
        }
        public static String ToString(this Stream stream)
        {
            return converter?.ToString(stream) ?? null;
        }
        public static byte[] ToBytes(this String text)
        {
            return converter?.ToBytes(text) ?? null;
        }
        #endregion

        #region  Convert
        /// <summary>
        /// A ToXmlDocument call chooses among the Stream, string, IStream and XDocument overloads
        /// by the argument's static type, and only the string overload skips the converter.
        /// </summary>
        public static System.Xml.XmlDocument ToXmlDocument(this Stream inner)
        {
            return converter?.ToXmlDocument(inner) ?? null;
        }
        public static System.Xml.XmlDocument ToXmlDocument(this string xmlString)
        {
            // Input that Helper.IsJson accepts returns null. Any other text is parsed as XML,
            // and LoadXml throws if the text is not well-formed XML.
            if (Helper.IsNullOrEmpty(xmlString) || Helper.IsJson(xmlString))
            {
                return null;
            }

            // The document is built locally without consulting the converter, so this works even
            // when no converter resolves.
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlString);
            return doc;
        }

        public static Stream ToStream(this IStream stream)
        {
            return converter?.ToStream(stream) ?? null;
        }

        public static string ToString(this IStream stream)
        {
            // A null stream returns null before the converter property is read, so no container is
            // created for it.
            return stream != null ? converter?.ToString(stream) ?? null : null;
        }

        public static JObject ToJObject(this Stream stream)
        {
            return converter?.ToJObject(stream) ?? null;
        }

        #region XML Processing

        /// <summary>
        /// Convert XmlDocument to XDocument.
        /// </summary>
        public static System.Xml.Linq.XDocument ToXDocument(this System.Xml.XmlDocument xmlDocument)
        {
            return converter?.ToXDocument(xmlDocument) ?? null;
        }

        /// <summary>
        /// Convert IStream to XmlDocument.
        /// </summary>
        public static System.Xml.XmlDocument ToXmlDocument(this IStream stream)
        {
            return converter?.ToXmlDocument(stream) ?? null;
        }

        /// <summary>
        /// Convert XDocument to XmlDocument (insertDeclaration as default is true).
        /// </summary>
        public static System.Xml.XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument)
        {
            // Fixes insertDeclaration to true; callers that want no declaration use the
            // two-argument overload below.
            return converter?.ToXmlDocument(xDocument, true) ?? null;
        }

        /// <summary>
        /// Convert XDocument to XmlDocument.
        /// </summary>
        public static System.Xml.XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument, bool insertDeclaration)
        {
            return converter?.ToXmlDocument(xDocument, insertDeclaration) ?? null;
        }


        /// <summary>
        /// make all tag name lowercase.
        /// </summary>
        public static System.Xml.XmlDocument TagNameToLower(this System.Xml.XmlDocument xmlDocument)
        {
            return converter?.TagNameToLower(xmlDocument) ?? null;
        }

        /// <summary>
        /// make all tag name lowercase.
        /// </summary>
        public static System.Xml.XmlDocument TagNameToLower(this System.Xml.XmlNode xmlNode)
        {
            return converter?.TagNameToLower(xmlNode) ?? null;
        }

        /// <summary>
        /// make all tag name lowercase.
        /// </summary>
        public static String TagNameToLower(this String xmlString)
        {
            var xmlResult = new System.Xml.XmlDocument();
            // Parsing happens before the converter is consulted, so malformed text throws even
            // when no converter exists. The result is the lowercased document's OuterXml, or null.
            xmlResult.LoadXml(xmlString);
            return converter?.TagNameToLower(xmlResult)?.OuterXml ?? null;
        }
        #endregion
        #endregion

    }

}
