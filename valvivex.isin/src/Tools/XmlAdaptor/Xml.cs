using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Xml;
using valvivex.Tools;

namespace valvivex.isin.Tools.XmlAdaptor
{
    /// <summary>
    /// XmlDocument read from a string, an IStream or another document, with the single-value reads and
    /// writes the isin services use on their user, data and result documents. Paths are relative to the
    /// root element.
    /// </summary>
    public class Xml : XmlDocument, IDisposable
    {
        public Xml() : base()
        {
            XmlResolver = null;
        }

        public Xml(string xml) : this()
        {
            if (string.IsNullOrEmpty(xml)) return;
            LoadXml(xml);
        }

        public Xml(IStream xml) : this(xml == null ? null : StreamConventor.ToString(xml))
        {
        }

        public Xml(XmlDocument xml) : this(xml?.DocumentElement?.OuterXml)
        {
        }

        public Xml(XmlNode xml) : this(xml?.OuterXml)
        {
        }

        /// <summary>A document with the root element root holding the document xml.</summary>
        public Xml(string root, string xml) : this($"<{root} />")
        {
            InsertXml(xml);
        }

        /// <summary>True when the document holds no root element.</summary>
        public bool IsEmpty => DocumentElement == null;

        public void Dispose()
        {
            RemoveAll();
        }

        public new string ToString() => OuterXml;

        public string SelectSingleValue(string xpath) => DocumentElement?.SelectSingleNode(xpath)?.InnerText;

        /// <summary>The value at xpath; null when it is missing or does not match the pattern.</summary>
        public string SelectSingleValue(string xpath, string pattern)
        {
            var value = SelectSingleValue(xpath);
            if (value != null && pattern != null && !Regex.IsMatch(value, pattern)) return null;
            return value;
        }

        /// <summary>The value at xpath; null when it is missing or empty.</summary>
        public string SelectSingleNullValue(string xpath)
        {
            var value = SelectSingleValue(xpath);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public int? SelectSingleInt(string xpath, int? defaultValue = null)
        {
            return int.TryParse(SelectSingleValue(xpath), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public bool? SelectSingleBool(string xpath, bool? defaultValue = null)
        {
            var value = SelectSingleNullValue(xpath)?.Trim().ToLowerInvariant();
            if (value == null) return defaultValue;
            if (value == "1" || value == "-1" || value == "true") return true;
            if (value == "0" || value == "false") return false;
            return defaultValue;
        }

        public DateTime? SelectSingleDate(string xpath, DateTime? defaultValue = null)
        {
            var value = SelectSingleNullValue(xpath);
            if (value == null) return defaultValue;
            try
            {
                return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch (FormatException)
            {
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : defaultValue;
            }
        }

        /// <summary>
        /// Sets the text of the element at xpath, creating the missing elements of the path under the
        /// root (and the root itself in an empty document). A null value leaves the document as it is.
        /// </summary>
        public XmlNode CreateOrEditSingleValue(string xpath, object value)
        {
            if (value == null) return null;
            var node = DocumentElement?.SelectSingleNode(xpath) ?? CreatePath(xpath);
            node.InnerText = ValueToString(value);
            return node;
        }

        /// <summary>
        /// Appends an element named name with the value under the root; with addNew false an existing
        /// element of that name gets the value instead.
        /// </summary>
        public XmlNode CreateSingleValue(string name, object value, bool addNew = false)
        {
            if (!addNew) return CreateOrEditSingleValue(name, value ?? "");
            var node = CreateElement(name);
            node.InnerText = ValueToString(value);
            Root().AppendChild(node);
            return node;
        }

        /// <summary>Appends the root element of xml under this root; an empty xml adds nothing.</summary>
        public XmlNode InsertXml(XmlDocument xml)
        {
            if (xml?.DocumentElement == null) return null;
            return Root().AppendChild(ImportNode(xml.DocumentElement, true));
        }

        public XmlNode InsertXml(string xml) => string.IsNullOrEmpty(xml) ? null : InsertXml(new Xml(xml));

        public void ToIStream(IStream stream)
        {
            if (stream != null && DocumentElement != null)
                StreamConventor.StringToIStream(stream, OuterXml);
        }

        XmlElement Root()
        {
            if (DocumentElement == null) AppendChild(CreateElement("root"));
            return DocumentElement;
        }

        XmlNode CreatePath(string xpath)
        {
            XmlNode node = Root();
            foreach (var step in xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.SelectSingleNode(step) ?? node.AppendChild(CreateElement(step));
            }
            return node;
        }

        static string ValueToString(object value)
        {
            switch (value)
            {
                case null: return "";
                case bool b: return XmlConvert.ToString(b);
                case DateTime d: return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("s");
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }
}
