using System;
using System.Xml;
using System.Xml.Linq;

namespace VALVIVEX.Tools.Helpers
{
    /// <summary>
    /// XML documents from text, nodes and XDocuments, and documents with lower-case element names.
    /// </summary>
    public static class XmlHelpers
    {
        /// <summary>
        /// The text as a document, or null when it is empty.
        /// </summary>
        public static XmlDocument ToXmlDocument(this string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// The node as a document of its own, or null for no node.
        /// </summary>
        public static XmlDocument ToXmlDocument(this XmlNode node)
        {
            if (node == null)
                return null;
            return node is XmlDocument d ? d : node.OuterXml.ToXmlDocument();
        }

        public static XmlDocument ToXmlDocument(this XDocument xDocument, bool insertDeclaration = true)
        {
            if (xDocument == null)
                return null;
            var doc = new XmlDocument();
            using (var reader = xDocument.CreateReader())
                doc.Load(reader);
            if (insertDeclaration && doc.FirstChild?.NodeType != XmlNodeType.XmlDeclaration)
                doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "utf-8", null), doc.DocumentElement);
            if (!insertDeclaration && doc.FirstChild?.NodeType == XmlNodeType.XmlDeclaration)
                doc.RemoveChild(doc.FirstChild);
            return doc;
        }

        public static bool IsXml(this string value)
        {
            if (string.IsNullOrWhiteSpace(value) || !value.TrimStart().StartsWith("<"))
                return false;
            try
            {
                new XmlDocument().LoadXml(value);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// A copy of the document whose element and attribute names are in lower case; values stay.
        /// </summary>
        public static XmlDocument TagNameToLower(this XmlDocument value)
        {
            return TagNameToLower((XmlNode)value?.DocumentElement);
        }

        public static XmlDocument TagNameToLower(this XmlNode value)
        {
            if (value == null)
                return null;
            if (value is XmlDocument d)
                value = d.DocumentElement;
            var x = XElement.Parse(value.OuterXml);
            foreach (var e in x.DescendantsAndSelf())
            {
                e.Name = XName.Get(e.Name.LocalName.ToLowerInvariant(), e.Name.NamespaceName);
                var attributes = new System.Collections.Generic.List<XAttribute>();
                foreach (var a in e.Attributes())
                    attributes.Add(a.IsNamespaceDeclaration ? a : new XAttribute(XName.Get(a.Name.LocalName.ToLowerInvariant(), a.Name.NamespaceName), a.Value));
                e.ReplaceAttributes(attributes);
            }
            var result = new XmlDocument();
            result.LoadXml(x.ToString(SaveOptions.DisableFormatting));
            return result;
        }
    }
}
