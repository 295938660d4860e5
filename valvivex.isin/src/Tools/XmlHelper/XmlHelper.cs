/*
 * Extension methods over the DOM (XmlDocument, XmlNode) and LINQ (XDocument) XML models. They
 * convert between the two models, strip namespaces, lowercase tag names, run XPath lookups, remove
 * elements, pretty-print, and check text for well-formed XML. RemoveNamespace and TagNameToLower
 * make their edits by round-tripping through XDocument and back. Several methods catch every
 * exception and fall back to null, an empty string or their input instead of throwing.
 */
namespace valvivex.isin.Tools.XmlHelper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using valvivex.lib;

    [ComVisibleAttribute(false)]
    public static class XmlHelper
    {
        /// <summary>
        /// Renames the element and every descendant to its bare local name and drops xmlns
        /// declarations; other attributes keep their names, namespaced ones included.
        /// </summary>
        internal static void RemoveAllNamespaces(this XElement xEl)
        {
            foreach (var xElement in xEl.DescendantsAndSelf())
            {
                xElement.Name = xElement.Name.LocalName;

                if (xElement.HasAttributes)
                {
                    // ToList copies the matches first, because removing attributes while lazily
                    // enumerating them would cut the walk short.
                    foreach (var attribute in xElement.Attributes().Where(n => n.IsNamespaceDeclaration).ToList())
                    {
                        attribute.Remove();
                    }
                }
            }
        }

        public static XmlDocument RemoveNamespace(this string xmlString)
        {
            var xmlDoc = new XmlDocument();
            // Malformed input throws from LoadXml, and nothing here catches it.
            xmlDoc.LoadXml(xmlString);
            var xdoc = xmlDoc.ToXDocument();

            RemoveAllNamespaces(xdoc.Root);

            return xdoc.ToXmlDocument();
        }

        /// <summary>
        /// Convert XDocument to XmlDocument (insertDeclaration as default is false).
        /// </summary>
        public static XmlDocument ToXmlDocument(this XDocument xDocument, bool insertDeclaration = false)
        {
            // A null XmlResolver keeps the load from fetching external entities or DTDs.
            XmlDocument xmlDocument = new XmlDocument() { XmlResolver = null, };
            try
            {
                XmlDeclaration dec = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);

                using (var nodeReader = xDocument.CreateReader())
                {
                    xmlDocument.Load(nodeReader);
                    XmlElement root = xmlDocument.DocumentElement;
                    // Appending the root that Load already placed moves it to be the document's
                    // last child.
                    xmlDocument.AppendChild(root);
                    if (insertDeclaration)
                    {
                        // The prepared UTF-8 declaration goes ahead of the root only when
                        // requested.
                        xmlDocument.InsertBefore(dec, root);
                    }

                    return xmlDocument;
                }
            }
            catch
            {
                // Any failure, including a null xDocument, yields null rather than an exception.
                return null;
            }
        }

        /// <summary>
        /// Convert XmlDocument to XDocument.
        /// </summary>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var xmlNodeReader = new XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips leading non-content nodes such as comments and processing
                // instructions, so those nodes are not copied into the XDocument.
                xmlNodeReader.MoveToContent();
                return XDocument.Load(xmlNodeReader);
            }
        }



        /// <summary>
        /// get value from xmlDocument
        /// </summary>
        public static string SelectSingleValue(this XmlNode xml, string nodeName)
        {
            // Stays "" when nodeName matches nothing or is an invalid XPath expression; otherwise
            // it becomes the first match's concatenated text.
            string _result = "";
            try
            {
                var _node = xml.SelectSingleNode(nodeName);
                if (_node != null)
                {
                    _result = _node.InnerText;
                }
            }
            catch
            { }
            return _result;
        }

        public static XmlNode SelectSingleNode(this XmlDocument xml, string nodeName)
        {
            XmlNode _node = null;
            try
            {
                // This binds to XmlNode's instance SelectSingleNode and does not recurse, because
                // instance methods win over extensions; for the same reason, this wrapper is
                // reached only by static call syntax.
                _node = xml.SelectSingleNode(nodeName);
            }
            catch
            { }
            return _node;
        }

        /// <summary>
        /// Runs a depth-first, pre-order search. For example, with id="b" over the ChildNodes of
        /// &lt;r&gt;&lt;x id="a"&gt;&lt;y id="b"/&gt;&lt;/x&gt;&lt;/r&gt;, it checks r, then x,
        /// then returns y. GetAttribute gives "" for a missing attribute, so an attrValue of ""
        /// matches the first element that lacks the attribute.
        /// </summary>
        public static XmlElement FindNodeWithAttributeValueIn(this XmlNodeList data, string attrName, string attrValue)
        {
            if (data != null && data.Count > 0)
            {
                foreach (XmlNode node in data)
                {
                    XmlElement nodeElement = node as XmlElement;
                    if (nodeElement != null)
                    {
                        if (attrValue.Equals(nodeElement.GetAttribute(attrName)))
                        {
                            return nodeElement;
                        }
                    }

                    // Look in the children
                    nodeElement = XmlHelper.FindNodeWithAttributeValueIn(node.ChildNodes, attrName, attrValue);
                    if (nodeElement != null)
                    {
                        return nodeElement;
                    }
                }
            }

            return null;
        }

        public static void RemoveElementFromXml(this XmlDocument xmlRemoved, string path)
        {
            // Binds to the instance SelectSingleNode, so an invalid XPath throws here; a path
            // matching nothing leaves the document unchanged.
            XmlNode removeNode = xmlRemoved.SelectSingleNode(path);
            try
            {
                if (removeNode != null)
                {
                    removeNode.ParentNode.RemoveChild(removeNode);
                }
            }
            finally
            {
            }

        }

        public static XmlDocument RemoveElement(this XmlDocument sourceXml, string path)
        {
            // Re-parsing from its own markup means XmlNode objects a caller held earlier no longer
            // belong to the tree; the same instance is changed and returned.
            sourceXml.LoadXml(sourceXml.OuterXml);
            sourceXml.RemoveElementFromXml(path);
            return sourceXml;
        }

        public static XmlDocument XmlNodeToDocument(this XmlNode ele)
        {
            XmlDocument doc = new XmlDocument();
            // The result is a new document, so edits to it do not reach ele's document; LoadXml
            // throws unless ele's markup forms one well-formed document.
            doc.LoadXml(ele.OuterXml);
            return doc;
        }

        public static string FormatXML(this string xml)
        {
            // Re-parses and re-serializes with indentation, and any parse or write failure returns
            // the input unchanged.
            try
            {
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(mStream, Encoding.Unicode);
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();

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

                // Read MemoryStream contents into a StreamReader.
                System.IO.StreamReader sReader = new System.IO.StreamReader(mStream);

                string formattedXml = sReader.ReadToEnd();

                mStream.Close();

                writer.Close();

                // Entity-escaped double quotes are turned back into literal quote characters
                // throughout the output.
                return formattedXml.Replace("&quot;", "\"");
            }
            catch
            {
                return xml;
            }
        }


        /// <summary>
        /// make all tag name lowercase.
        /// </summary>
        public static XmlDocument TagNameToLower(this XmlDocument value)
        {
            // Lowercases the local name of the root and of every descendant element, dropping any
            // prefix and namespace, so <Root><Item/></Root> becomes <root><item/></root>;
            // attributes and text are untouched.
            if (value == null)
            {
                return null;
            }
            try
            {
                var xDoc = value.ToXDocument();
                xDoc.Root.Name = xDoc.Root.Name.LocalName.ToLower();
                foreach (var element in xDoc.Root.Descendants())
                {
                    element.Name = element.Name.LocalName.ToLower();
                }

                return xDoc.ToXmlDocument();
            }
            catch
            {
                // On failure the caller's own document comes back, not a copy.
                return value;
            }
        }

        /// <summary>
        /// make all tag name lowercase.
        /// </summary>
        public static XmlDocument TagNameToLower(this XmlNode value)
        {
            if (value == null)
            {
                return null;
            }
            // Created outside the try so the catch can return it: it is empty if LoadXml failed,
            // or the loaded copy with its original names if a later step failed.
            var xmlResult = new XmlDocument();
            try
            {
                xmlResult.LoadXml(value.OuterXml);
                var xDoc = xmlResult.ToXDocument();
                xDoc.Root.Name = xDoc.Root.Name.LocalName.ToLower();
                foreach (var element in xDoc.Root.Descendants())
                {
                    element.Name = element.Name.LocalName.ToLower();
                }
                return xDoc.ToXmlDocument();
            }
            catch
            {
                return xmlResult;
            }
        }

        /// <summary>
        /// Check value is xml string.
        /// </summary>
        public static Boolean IsXml(this String value)
        {
            Boolean bResult = false;
            // The bracket check rejects text such as " <a/>" without parsing it; only XmlException
            // is caught, so any other error propagates.
            if (value != null && value.StartsWith("<") && value.EndsWith(">"))
            {
                var xml = new System.Xml.XmlDocument();
                try
                {
                    xml.LoadXml(value);
                    bResult = true;
                }
                catch (XmlException)
                {
                }
                finally
                {
                    xml.RemoveAll();
                    xml = null;
                }
            }
            return bResult;
        }

        public static String UnescapeXml(this String value)
        {
            // Decodes only &lt; and &gt;, so "&lt;a&gt;" becomes "<a>" while &amp; and other
            // entities stay as they are.
            return value.Replace("&lt;", "<")
                        .Replace("&gt;", ">");
        }
    }

}
