/*
 * Reads element text from an XML document by XPath and returns it URI-escaped for building URLs.
 * The document comes from a string or a COM IStream through the Xml wrapper. Dispose empties and
 * drops the document. After that, XmlValue and XmlAttribut return their defaults, while
 * SelectNodes throws.
 */
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using valvivex.isin.logger;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.isin
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("234E4D32-0109-4DA0-8A0D-74A0F9188AAB")]
    class ReaderXml : IDisposable
    {
        /// <summary>
        /// Trace switch named "readerxml", enabled by default ("1").
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ReaderXml).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ReaderXml)}", "1");
        public bool Disposing { get; private set; }

        public ReaderXml(string xmlAsString):
            this(new Xml(xmlAsString))
        {
        }

        public ReaderXml(System.Runtime.InteropServices.ComTypes.IStream xmlAsIStream) :
            this(new Xml(xmlAsIStream))
        {
        }

        XmlDocument xml = new XmlDocument();

        public ReaderXml(Xml xml)
        {
            Logger.Method(ssIntf);
            this.xml = new Xml(xml);
        }

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            xml?.RemoveAll();
            xml = null;

            Logger.Result(ssIntf);
        }

        public string XmlValue(string xPath, string defaultValue = "")
        {
            // The XPath is evaluated against the root element. A missing node returns defaultValue
            // unescaped. Found text is escaped, so "Jan Novák" becomes "Jan%20Nov%C3%A1k", while
            // characters such as & and = are left as they are.
            if (xml?.DocumentElement.SelectSingleNode(xPath) == null) return defaultValue;
            return Uri.EscapeUriString(xml.DocumentElement.SelectSingleNode(xPath).InnerText);
        }

        public string XmlAttribut(string xPath)
        {
            // This XPath is evaluated from the document node, so it takes absolute paths. A miss
            // returns an empty string.
            if (xml?.SelectSingleNode(xPath) == null) return string.Empty;
            return Uri.EscapeUriString(xml.SelectSingleNode(xPath).InnerText);
        }

        public XmlNodeList SelectNodes(string xPath)
        {
            // An empty path returns all children of the root element. This method needs an
            // undisposed reader.
            if (string.IsNullOrEmpty(xPath)) return xml.DocumentElement.ChildNodes;
            return xml.DocumentElement.SelectNodes(xPath);
        }
    }
}
