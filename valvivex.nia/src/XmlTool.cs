using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.nia
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class XmlTool
    {
        /// <summary>
        /// Renames every element, the root included, to its local name and removes xmlns
        /// declarations. Other attributes keep their namespaced names.
        /// </summary>
        internal static void RemoveAllNamespaces(XElement xEl)
        {
            foreach (XElement el in xEl.DescendantsAndSelf())
            {
                el.Name = el.Name.LocalName;
                // ToList takes a snapshot, so removing declarations does not disturb the
                // enumeration.
                if (el.HasAttributes)
                    foreach (var attr in el.Attributes().Where(n => n.IsNamespaceDeclaration).ToList())
                        attr.Remove();
            }
        }

        /// <summary>
        /// Odstraní namespaces z XML dokumentu
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static XmlDocument RemoveNamespace(string xmlString)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xmlString);
            var xdoc = XmlTool.ToXDocument(doc);
            RemoveAllNamespaces(xdoc.Root);
            return xdoc.ToXmlDocument();
        }

        /// <summary>
        /// Převede dokument XML v provedení System.XML.Linq.XDocument do provedení System.Xml.XmlDocument
        /// </summary>
        /// <param name="xDocument">Dokument typu System.Xml.Linq.XDocument</param>
        /// <returns></returns>
        public static XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument)
        {
            // With no resolver, external DTDs and entities are not fetched while loading.
            var xmlDocument = new XmlDocument() { XmlResolver = null };
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
                var root = xmlDocument.DocumentElement;
                xmlDocument.AppendChild(root);
            }
            return xmlDocument;
        }
        /// <summary>
        /// Převede dokument XML v provedení  System.Xml.XmlDocument do System.XML.Linq.XDocument;
        /// </summary>
        /// <param name="xmlDocument">Dokument v provedení System.xml.XmlDocument</param>
        /// <returns></returns>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips the XML declaration and anything else before the root
                // element, so none of that is carried into the XDocument.
                nodeReader.MoveToContent();
                return System.Xml.Linq.XDocument.Load(nodeReader);
            }
        }


        /// <summary>
        /// Selectuje jednu hodnotu v XmlNode podle cesty ve stromu
        /// </summary>
        /// <param name="xml">namespace XML dokumentu</param>
        /// <param name="nodeName">Název node</param>
        /// <returns></returns>
        public static string SelectSingleValue(XmlNode xml, string nodeName)
        {
            // Returns an empty string both when nothing matches and when any exception occurs,
            // such as an invalid XPath or a null node.
            string result = "";
            try
            {
                System.Xml.XmlNode defNode = xml.SelectSingleNode(nodeName);
                if (defNode != null) result = defNode.InnerText;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Selectuje jednu odpovídající hodnotu cesty XmlNodu (nodeName)
        /// </summary>
        /// <param name="xml">namespace XML dokumentu</param>
        /// <param name="nodeName">Cesta Xml Node</param>
        /// <returns>Výsledek se získá stylem result = .defNode.InnerText</returns>
        public static XmlNode SelectSingleNode(XmlDocument xml, string nodeName)
        {
            // Null means either no match or a failed selection; the two are not distinguished.
            XmlNode defNode = null;
            try
            {
                defNode = xml.SelectSingleNode(nodeName);
            }
            catch { }
            return defNode;
        }


        /// <summary>
        /// Hledání element s konkrétní hodnotou atributu v zadaném uzlu
        /// </summary>
        /// <param name="data">node ( prvek namespace XmlNodes), ve kterém hledám</param>
        /// <param name="attrName">hledaný název atributu</param>
        /// <param name="attrValue">hledaná hodnota v atributu</param>
        /// <returns></returns>
        public static XmlElement FindNodeWithAttributeValueIn(XmlNodeList data, string attrName, string attrValue)
        {
            // The search is depth-first and pre-order: a node is tested before its children, and
            // the first match wins. GetAttribute returns an empty string for a missing attribute,
            // so an empty attrValue matches the first element lacking attrName.
            if ((data != null) && (data.Count > 0))
            {
                foreach (XmlNode node in data)
                {
                    var element = node as XmlElement;

                    if (element != null && attrValue.Equals(element.GetAttribute(attrName)))
                    {
                        return element;
                    }

                    element = FindNodeWithAttributeValueIn(node.ChildNodes, attrName, attrValue);
                    if (element != null)
                    {
                        return element;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Odstranění světu ve zdrojovém XmlDocument pomocí dodané cesty v Xml(path)
        /// </summary>
        /// <param name="xmlRemoved">Dokument Xml, ze kterého budou data odstraněna</param>
        /// <param name="path">Cesta zdroje, která obsazuje data na odstranění</param>
        public static void RemoveElementFromXml(XmlDocument xmlRemoved, string path)
        {
            // Only the first node matching path is removed. No match leaves the document
            // unchanged.
            XmlNode deleted = xmlRemoved.SelectSingleNode(path);
            try
            {
                if (deleted != null)
                {
                    deleted.ParentNode.RemoveChild(deleted);
                }
            }
            finally
            {
            }
        }


        /// <summary>
        /// Odstranění tagu z dokumentu XmlDocuemnt s návadem změněného dokumentu Xml jako XmlDocument
        /// </summary>
        /// <param name="sourceXml">Originální xml dokument</param>
        /// <param name="path">Cesta v dokumentu</param>
        /// <returns></returns>
        public static XmlDocument RemoveElement(XmlDocument sourceXml, string path)
        {
            // The same instance is reloaded, edited and returned, so the caller's document changes
            // as well.
            sourceXml.LoadXml(sourceXml.OuterXml);
            RemoveElementFromXml(sourceXml, path);
            return sourceXml;
        }

        public static XmlDocument XmlNodeToDocument(System.Xml.XmlNode ele)
        {
            var outDoc = new XmlDocument();
            // OuterXml must form a document with one root element; a text or attribute node cannot
            // be loaded this way.
            outDoc.LoadXml(ele.OuterXml);
            return outDoc;
        }

        /// <summary>
        /// Naformátuje dodaný XML tak aby jej člověk mohl přečíst 
        /// </summary>
        /// <param name="xml">vstup XML pro formátování</param>
        /// <returns></returns>
        public static string FormatXML(string xml)
        {
            string outxml;
            var mStream = new System.IO.MemoryStream();
            var writer = new XmlTextWriter(mStream, Encoding.Unicode);
            XmlDocument document = new XmlDocument();
            try
            {
                // Load the XmlDocument with the XML.
                document.LoadXml(xml);

                writer.Formatting = System.Xml.Formatting.Indented;

                // Write the XML into a formatting XmlTextWriter
                document.WriteContentTo(writer);
                writer.Flush();
                mStream.Flush();

                // Have to rewind the MemoryStream in order to read
                // its contents.
                mStream.Position = 0;
                // The writer's UTF-16 output starts with a byte order mark, from which the
                // StreamReader detects the encoding.
                StreamReader sReader = new StreamReader(mStream);

                // Extract the text from the StreamReader.
                outxml = sReader.ReadToEnd();
                mStream.Close();
                writer.Close();
            }
            catch
            {
                // Input that fails to parse is returned unchanged and unformatted.
                return xml;
            }
            return outxml.Replace("&quot;", "\"");
        }
    }
}
