/*
 * Static helpers for System.Xml: converting between XmlDocument and XDocument, stripping
 * namespaces, lowercasing tag names, selecting, finding and removing nodes, and re-indenting text.
 * SelectSingleValue, SelectSingleNode, FormatXML and TagNameToLower swallow exceptions and return
 * an empty string, null or the input instead.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using valvivex.clickbox.Tools;

namespace valvivex.Tools.Xml {

    [System.Runtime.InteropServices.ComVisible(false)]
    public static class XmlTool {
        /// <summary>
        /// Renames every element, the root included, to its local name and removes its xmlns
        /// declaration attributes, e.g. &lt;a:x xmlns:a="u"&gt;&lt;a:y/&gt;&lt;/a:x&gt; becomes
        /// &lt;x&gt;&lt;y/&gt;&lt;/x&gt;. The declarations are copied to a list first so that
        /// removing them does not disturb the enumeration.
        /// </summary>
        internal static void RemoveAllNamespaces(XElement xEl) {
            foreach (XElement e in xEl.DescendantsAndSelf()) {
                e.Name = e.Name.LocalName;
                if (e.HasAttributes) {
                    // remove the namespace declaration attributes
                    foreach (XAttribute attr in e.Attributes().Where(n => n.IsNamespaceDeclaration).ToList()) attr.Remove();
                }
            }
        }

        /// <summary>
        /// Malformed XML throws here; the result is a new document without namespaces.
        /// </summary>
        public static XmlDocument RemoveNamespace(string xmlString) {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xmlString);

            XDocument xDocument = xdoc.ToXDocument();
            RemoveAllNamespaces(xDocument.Root);
            return ToXmlDocument(xDocument);
        }

        /// <summary>
        /// XmlResolver is null, so no external resources are fetched while the XDocument's reader
        /// is loaded.
        /// </summary>
        public static XmlDocument ToXmlDocument(this XDocument xDocument) {
            var xmlDocument = new XmlDocument {XmlResolver = null};
            using (var xmlReader = xDocument.CreateReader()) {
                xmlDocument.Load(xmlReader);
                xmlDocument.AppendChild(xmlDocument.DocumentElement);
            }
            return xmlDocument;
        }

        public static XDocument ToXDocument(this XmlDocument xmlDocument) {
            using (var nodeReader = new XmlNodeReader(xmlDocument)) {
                // Skips the XML declaration and other prolog nodes to reach the root element, so
                // the XDocument starts there and has no declaration.
                nodeReader.MoveToContent();
                return XDocument.Load(nodeReader);
            }
        }
     
        /// <summary>
        /// Returns the InnerText of the first XPath match, or an empty string when nothing matches,
        /// when xml is null or when the expression is invalid.
        /// </summary>
        public static string SelectSingleValue(XmlNode xml, string nodeName)
        {
            string s = "";
            try
            {
                XmlNode node = xml.SelectSingleNode(nodeName);
                if (node != null)
                {
                    s = node.InnerText;
                }
            }
            catch { }
            return s;
        }

        public static XmlNode SelectSingleNode(XmlDocument xml, string nodeName)
        {
            XmlNode node = null;
            try
            {
                node = xml.SelectSingleNode(nodeName);
            }
            catch { }
            return node;
        }

        /// <summary>
        /// Pre-order depth-first search: each node is tested before its children, and the first
        /// element whose attrName attribute equals attrValue wins; non-element nodes are not
        /// tested, but their children are searched.
        /// </summary>
        public static XmlElement FindNodeWithAttributeValueIn(XmlNodeList data, string attrName, string attrValue)
        {
            if (data != null && data.Count > 0)
            {
                foreach (XmlNode node in data)
                {
                    XmlElement element = node as XmlElement;
                    if (element != null && attrValue.Equals(element.GetAttribute(attrName)))
                    {
                        return element;
                    }

                    XmlElement elem = FindNodeWithAttributeValueIn(node.ChildNodes, attrName, attrValue);
                    if (elem != null)
                    {
                        return elem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes only the first node that matches the path; no match changes nothing, while an
        /// invalid XPath throws from SelectSingleNode.
        /// </summary>
        public static void RemoveElementFromXml(XmlDocument xmlRemoved, string path)
        {
            // Remove node from path
            XmlNode node = xmlRemoved.SelectSingleNode(path);
            try
            {
                if (node != null) node.ParentNode.RemoveChild(node);
            }
            finally
            { }
        }

        public static XmlDocument RemoveElement(XmlDocument sourceXml, string path)
        {
            // Reparses the document from its own text and then removes the node, so the instance
            // passed in is modified and returned.
            sourceXml.LoadXml(sourceXml.OuterXml);

            RemoveElementFromXml(sourceXml, path);

            return sourceXml;
        }
         
        public static XmlDocument XmlNodeToDocument(XmlNode ele) {
            string xmlString = ele.OuterXml;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xmlString);
            
            return xmldoc;
        }

         
        /// <summary>
        /// Re-indents the XML, e.g. &lt;a&gt;&lt;b/&gt;&lt;/a&gt; becomes three lines with &lt;b
        /// /&gt; indented; on any failure the input string is returned unchanged.
        /// </summary>
        public static string FormatXML(string xml) {

            var ms = new System.IO.MemoryStream();
            var textWriter = new XmlTextWriter(ms, Encoding.Unicode);
            var xmlDoc = new XmlDocument();
            try {
                // Load the XmlDocument with the XML.
                xmlDoc.LoadXml(xml);
                textWriter.Formatting = Formatting.Indented;
                xmlDoc.WriteContentTo(textWriter);
                textWriter.Flush();
                ms.Flush();
                // convert to string
                ms.Position = 0;
                var sr = new System.IO.StreamReader(ms);
                string strXMLContent = sr.ReadToEnd();
                //close the Memory Stream
                ms.Close();
                //close the XmlTextWriter
                textWriter.Close();

                return strXMLContent.Replace("&quot;", "\"");
            } catch {
                //return xml if there is anything wrong
                return xml;
            }
        }

        public static clickbox.Tools.Xml TagNameToLower(this clickbox.Tools.Xml value) {
            if (value == null) return null;
            try {
                XDocument xDocument = value.ToXDocument();
                xDocument.Root.Name = xDocument.Root.Name.LocalName.ToLower();
                // Elements() of every descendant yields each element below the root, so together
                // with the root every element gets a lowercased local name.
                foreach (var descendant in xDocument.Descendants().Elements()) {
                    descendant.Name = descendant.Name.LocalName.ToLower();
                }

                return new clickbox.Tools.Xml(xDocument.Root.ToString());
            } catch {
                return value;
            }
        }
    }
}
