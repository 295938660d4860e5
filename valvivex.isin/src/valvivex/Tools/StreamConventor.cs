using valvivex.isin;
using valvivex.isin.logger;
using valvivex.isin.Tools.Xml;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;

namespace valvivex.Tools
{
    /// <summary>
    /// Statická třída pro převody IStream (XMLDOMDocument 2.0)
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [Description("Statická třída pro převody IStream (XMLDOMDocument 2.0)")]
    public static class StreamConventor
    {
        /// <summary>
        /// The stream as a System.IO.Stream (a DOM document is read through its XML text).
        /// </summary>
        public static Stream CreateFromIStream(this IStream stream) => StreamAdaptor.CreateFromIStream(stream);

        /// <summary>
        /// Metoda převádí řetězec do streamu
        /// </summary>
        /// <param name="outStream">Cílový stream</param>
        /// <param name="inString">Vstupní řetězec</param>
        /// <exception cref="NullReferenceException">Pokud je parametr <paramref name="outStream"/> null</exception>
        public static void StringToIStream(IStream outStream, string inString)
        {
            // A null or empty string writes zero bytes and does not throw. A null outStream is not
            // checked here.
            byte[] data = new byte[0];
            if (!string.IsNullOrEmpty(inString))
            {
                data = Encoding.UTF8.GetBytes(inString);
            }
            MemoryStream ms = new MemoryStream(data);
            ToIStream(outStream, ms.ToArray());
        }
        /// <summary>
        /// Metoda prevede XMLDocument do streamu
        /// </summary>
        /// <param name="outStream">Cílový stream</param>
        /// <param name="inXml">Vstupní XMLDocument</param>
        /// <exception cref="NullReferenceException">Pokud je parametr <paramref name="outStream"/> null</exception>
        public static void XmlDocumentToIStream(IStream outStream, XmlDocument inXml)
        {
            // A null document is written as an empty string.
            StringToIStream(outStream, inXml?.OuterXml);
        }
        /// <summary>
        /// Metoda převádí data do streamu
        /// </summary>
        /// <param name="outStream">Cílový stream</param>
        /// <param name="data">Data</param>
        /// <exception cref="NullReferenceException">Pokud je parametr <paramref name="outStream"/> null</exception>
        public static void ToIStream(IStream outStream, byte[] data)
        {
            // A target backed by an XML DOM document gets the data through the manipulator. Any
            // other stream receives the raw bytes.
            XMLDOMDocumentManipulator xmlDoc = new XMLDOMDocumentManipulator(outStream);
            if (xmlDoc.IsXMLDOMDocumentSupported())
            {
                xmlDoc.SaveToXMLDOMDocument(data);
            }
            else
            {
                outStream.Write(data, data.Length, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Metoda převádí stream do řetězce
        /// </summary>
        /// <param name="inStream">Vstupní stream</param>
        /// <returns>Vrací převedený stream na řetězec, v případě neplatných nebo chybných dat vrací null</returns>
        public static string ToString(IStream inStream)
        {
            return ToXmlDocument(inStream)?.OuterXml;
        }
        /// <summary>
        /// Metoda konvertuje stream na XmlDocument, v případě neplatných nebo chybných dat vrací null
        /// </summary>
        /// <param name="inStream">Vstupní stream</param>
        /// <returns>Vytvořený XmlDocument</returns>
        public static XmlDocument ToXmlDocument(IStream inStream)
        {
            // Returns null for a null stream and also for unreadable or malformed data. The error
            // is logged and is not thrown.
            XmlDocument xmlDoc = null;
            try
            {
                if (inStream != null)
                {
                    // With XmlResolver set to null, external DTDs and entities are not fetched
                    // while loading.
                    using (XmlReader xmlRdr = XmlReader.Create(new StreamAdaptor(inStream)))
                    {
                        xmlDoc = new XmlDocument()
                        {
                            XmlResolver = null
                        };
                        xmlDoc.Load(xmlRdr);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                xmlDoc = null;
            }
            return xmlDoc;
        }
        /// <summary>
        /// Převede řetězec na Msxml2.DOMDocument.6.0
        /// </summary>
        /// <param name="source">Zdrojový řetězec</param>
        /// <returns>Msxml2.DOMDocument.6.0</returns>
        public static IStream FromString(string source)
        {
            // The ProgID must be registered on the machine. Otherwise type is null and
            // CreateInstance throws.
            Type type = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0");
            IStream obj = Activator.CreateInstance(type) as IStream;
            if (!string.IsNullOrEmpty(source))
            {
                XmlDocument doc = new XmlDocument()
                {
                    XmlResolver = null
                };
                // The source is parsed by .NET first, so malformed XML throws XmlException before
                // MSXML sees it. MSXML then receives the normalized OuterXml.
                doc.LoadXml(source);
                type.InvokeMember("loadXML", BindingFlags.InvokeMethod, null, obj, new[] { doc.OuterXml });
            }
            return obj;
        }
    }
}
