/*
 * Builds a flat XDocument by appending child elements under its root element. The document can
 * start from a new root name, an XML string, an XmlDocument or a COM IStream. The result can be
 * read back as an XmlDocument, a string, an Xml object or written into an IStream. The Add methods
 * need a document with a root, and Dispose empties and drops it.
 */
using valvivex.Tools;
using valvivex.Tools.Xml;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.clickbox.Tools
{
    /// <summary>
    /// Pro chození do JS v jednoduchých případech, když není důležitej namespace a nemusíme používat jeho parametry
    /// </summary>
    [ComVisible(false)]
    public class XmlSimpleBuilder : IDisposable
    {
        public XDocument doc { get; set; }

        /// <summary>
        /// When both arguments are given, the parsed inputXml replaces the new root. With neither,
        /// doc stays null, IsEmpty reports true and Add would throw.
        /// </summary>
        public XmlSimpleBuilder(string rootElementName = "", string inputXml = "")
        {
            if (rootElementName != "")
            {
                doc = new XDocument(
                 new XElement(rootElementName));
            }


            if (inputXml != "")
            {
                doc = XDocument.Parse(inputXml);


            }
        }

        public XmlSimpleBuilder(XmlDocument inputXml)
        {
            doc = XDocument.Parse(inputXml.OuterXml);

        }

        public XmlSimpleBuilder(IStream inputXml)
        {
            doc = XDocument.Parse(StreamConventor.ToStr(inputXml));
        }

        /// <summary>
        /// A null value adds an empty element, and other values become the element's content, so
        /// Add("count", 3) appends &lt;count&gt;3&lt;/count&gt;. Returning this lets calls chain.
        /// </summary>
        public XmlSimpleBuilder Add(string elementName, object elementValue)
        {
            if (elementValue != null)
            {
                doc.Root.Add(
                new XElement(elementName, elementValue));
            }
            else
            {
                doc.Root.Add(new XElement(elementName));
            }


            return this;
        }

        public bool IsEmpty()
        {
            if (doc?.Root == null)
                return true;
            return false;
        }
        /// <summary>
        /// Předáme objekt z XML crl, aby bylo možné jej dodat do requestu
        /// </summary>
        /// <param name="xmlChild"></param>
        /// <returns></returns>
        public XmlSimpleBuilder Add(XmlNode xmlChild)
        {
            // The node is reparsed from its OuterXml so an XmlNode can be appended as LINQ to XML
            // content.
            XDocument childDocument = XDocument.Parse(xmlChild.OuterXml);

            doc.Root.Add(childDocument.Root);
            return this;
        }

        public XmlDocument ToXmlDoc()
        {
            return (valvivex.Tools.Xml.XmlTool.ToXmlDocument(doc));
        }
        public Xml ToXml()
        {
            return new Xml(this.ToString());
        }

        /// <summary>
        /// The new keyword hides object.ToString, so only calls made through the XmlSimpleBuilder
        /// type reach this method. It returns the root element's markup without an XML declaration.
        /// </summary>
        public new string ToString()
        {
            return doc.Root.ToString();
        }

        public void ToIStream(IStream stream)
        {
            XmlDocument xmlDoc = (valvivex.Tools.Xml.XmlTool.ToXmlDocument(doc));
            StreamConventor.ToIStream(xmlDoc, stream);
        }

        /// <summary>
        /// Empties the root and drops the document, after which IsEmpty returns true.
        /// </summary>
        public void Dispose()
        {
            if (doc != null)
                doc.Root.RemoveAll();
            doc = null;
        }
    }
}
