using valvivex.nia.extended;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.nia
{
    [ComVisible(false)]
    public class XmlSimpleBuilder : IDisposable
    {
        public XDocument doc { get; set; }
        /// <summary>
        /// When both arguments are given, inputXml wins because it is parsed last. With both empty,
        /// doc stays null and IsEmpty returns true.
        /// </summary>
        public XmlSimpleBuilder(string rootElementName = "", string inputXml = "")
        {
            if (rootElementName != "")
            {
                this.doc = new XDocument(new XElement(rootElementName));
            }
            if (inputXml != "")
            {
                this.doc = XDocument.Parse(inputXml);
            }
        }
        public XmlSimpleBuilder(XmlDocument inputXml)
        {
            this.doc = XDocument.Parse(inputXml.OuterXml);
        }

        /// <summary>
        /// Konstruktor třídy v provedení máp IStream
        /// </summary>
        /// <param name="inputXml">Vstupní interface IStream</param>
        public XmlSimpleBuilder(IStream inputXml)
        {
            this.doc = XDocument.Load(new extended.StreamAdaptor(inputXml));
        }
        /// <summary>
        /// Přidání elementu
        /// </summary>
        /// <param name="elementName"></param>
        /// <param name="elementValue"></param>
        public void Add(string elementName, object elementValue)
        {
            // A null value yields an empty element. doc must already have a root.
            if (elementValue != null)
            {
                this.doc.Root.Add(new XElement(elementName, elementValue));
            }
            else
            {
                this.doc.Root.Add(new XElement(elementName));
            }
        }
        /// <summary>
        /// Vrací stav, zda-li ve třídě není žádný dokument XML. Pokud není, je možné do instance vložit dokument pomocí one z konstruktorů
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            if (doc?.Root == null) return true;
            return false;
        }
        /// <summary>
        /// Přidání XML Nodeu do aktuálního dokumentu
        /// </summary>
        /// <param name="xmlChild"></param>
        public void Add(XmlNode xmlChild)
        {
            // Re-parsing OuterXml attaches an independent copy, so later edits to xmlChild do not
            // reach this document. xmlChild must serialize to one well-formed element.
            var childXMl = System.Xml.Linq.XDocument.Parse(xmlChild.OuterXml).Root;
            this.doc.Root.Add(childXMl);
        }
        /// <summary>
        /// Převod do dokumentu XML třídy XMLDocument
        /// </summary>
        /// <returns></returns>
        public XmlDocument ToXmlDoc()
        {
            return doc.ToXmlDocument();
        }
        /// <summary>
        /// Převod do dokumentu typu extended.Xml
        /// </summary>
        /// <returns></returns>
        public extended.Xml ToXml()
        {
            return new extended.Xml(this.ToString());
        }
        /// <summary>
        /// Převede celý dokument XML do jednolité string osecvence
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            // Only the root element is serialized, so any XML declaration is left out. Declared
            // with new, so it runs only when called through an XmlSimpleBuilder reference.
            return doc.Root.ToString();
        }
        /// <summary>
        /// Převede interface do dokumntu Dokumentu IStream
        /// </summary>
        /// <param name="stream"></param>
        public void ToIStream(IStream stream)
        {
            extended.StreamConventor.xmlDocumentToIStream(stream, this.doc.ToXmlDocument());
        }
        /// <summary>
        /// Volni zdroju a pameti
        /// </summary>
        public void Dispose()
        {
            if (doc != null)
            {
                doc.Root.RemoveAll();

            }
            // After Dispose, doc is null, so IsEmpty returns true and Add or ToString throw.
            doc = null;
        }
    }
}
