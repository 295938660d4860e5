/*
 * Builds an XDocument held in the public doc property. The constructors seed it from a new empty
 * root, XML text, an XmlDocument's markup or a COM stream, and both Add overloads append children
 * under the root. ToXml and ToIStream convert it without a declaration through
 * XmlHelper.ToXmlDocument. Dispose empties the root and nulls doc, after which IsEmpty returns
 * true and Add throws.
 */
namespace valvivex.isin.Tools.Xml
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;
    using System.Xml.Linq;
    using valvivex.isin.Tools.XmlHelper;
    using valvivex.Tools;

    using Newtonsoft.Json.Linq;

    [ComVisibleAttribute(false)]
    public class XmlSimpleBuilder : IDisposable
    {
        public XDocument doc { get; set; }
        /// <summary>
        /// When both arguments are given, the parsed inputXml replaces the new root; when both are
        /// empty, doc stays null and IsEmpty returns true.
        /// </summary>
        public XmlSimpleBuilder(string rootElementName = "", string inputXml = "")
        {
            if (rootElementName != "")
            {
                doc = new XDocument(new XElement(rootElementName));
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
            doc = XDocument.Load(new StreamAdaptor(inputXml));
        }

        public void Add(string elementName, object elementValue)
        {
            if (elementValue != null)
            {
                // elementValue follows XElement's content rules, so 5 becomes the text "5" and an
                // XElement value becomes a nested child.
                doc.Root.Add(new XElement(elementName, elementValue));
            }
            else
            {
                doc.Root.Add(new XElement(elementName));
            }
        }

        public bool IsEmpty()
        {
            return doc == null ? true : doc.Root == null ? true : false;
        }

        public void Add(XmlNode xmlChild)
        {
            // The node is re-parsed from its markup, so the appended element is a copy that is
            // independent of the node's XmlDocument.
            var _child = XDocument.Parse(xmlChild.OuterXml).Root;
            doc.Root.Add(_child);
        }

        public XmlDocument ToXml()
        {
            return valvivex.isin.Tools.XmlHelper.XmlHelper.ToXmlDocument(doc, false);
        }

        /// <summary>
        /// This is declared with new rather than override, so calls through an object-typed
        /// reference still reach Object.ToString; the output is the root element only, with no
        /// declaration.
        /// </summary>
        public new String ToString()
        {
            return doc.Root.ToString();
        }

        public void ToIStream(IStream stream)
        {
            StreamConventor.XmlDocumentToIStream(stream, valvivex.isin.Tools.XmlHelper.XmlHelper.ToXmlDocument(doc, false));
        }

        public void Dispose()
        {
            if (doc != null)
            {
                doc.Root.RemoveAll();
            }
            doc = null;
        }
    }
}
