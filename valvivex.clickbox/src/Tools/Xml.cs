/*
 * An XmlDocument with external resolution switched off, used to build and read small documents by
 * XPath. Constructors accept a rooted file path or markup, a COM stream or another document, and
 * empty input leaves the document without a root. InsertUpdateChild overwrites the first node an
 * XPath finds and otherwise falls back to InsertChild, which creates the element and one missing
 * parent level and sets its text. Static string overloads parse, edit and serialize markup,
 * returning the input unchanged if parsing fails. Cancel builds a result document with cancel,
 * cause and an optional message.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using valvivex.Tools;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.clickbox.Tools {
	public class Xml : XmlDocument, IDisposable {

		public Xml() {
			// A null resolver keeps Load and LoadXml from resolving external DTDs or entities.
			XmlResolver = null;
		}
		public Xml(string xml) {
			XmlResolver = null;
			if (string.IsNullOrEmpty(xml)) return;
			// A string is loaded as a file only when it has no invalid path characters and is
			// rooted, as C:\data\in.xml is; markup starts with '<', is never rooted and goes to
			// LoadXml.
			bool isFile = xml.IndexOfAny(Path.GetInvalidPathChars()) == -1;
			if (isFile) isFile =  Path.IsPathRooted(xml);
			if (isFile) {
				this.Load(xml);
			} else {
					this.LoadXml(xml);
			}
		}
		public Xml(IStream xml) {
			XmlResolver = null;
			string xmlText = StreamConventor.ToStr(xml);
			if (string.IsNullOrEmpty(xmlText)) return;
			this.LoadXml(xmlText);
		}
		public Xml(XmlDocument xml) {
			XmlResolver = null;
			if (xml == null) return;
			if (xml.DocumentElement == null) return;
			this.LoadXml(xml.OuterXml);
		}
		public void Dispose() {
			if (this == null) return;
			this.RemoveAll();
		}
		public string ToString() {
			return this.OuterXml ?? "<result />";
		}
		public void Assign(XmlDocument newXml) {
			Assign(newXml.OuterXml);
		}
		public void Assign(string newXml) {
			// The old content is removed before parsing, so a malformed string throws from LoadXml
			// and leaves the document empty.
			this.RemoveAll();
			this.LoadXml(newXml);
		}
		public string SelectSingleValue(string xpath) {
			// A missing node gives null; a document without a root element throws
			// NullReferenceException here.
			return this.DocumentElement.SelectSingleNode(xpath)?.InnerText;
		}
		public int? SelectSingleInt(string xpath, int? defaultValue = null) {
			int retValInt;
			// A missing node or non-numeric text gives defaultValue: "12" gives 12, while "abc"
			// gives null unless a default is passed.
			if (!Int32.TryParse(SelectSingleValue(xpath), out retValInt)) return defaultValue;
			return retValInt;
		}
		public bool SelectSingleBool(string xpath, bool defaultValue = false) {
			string val = SelectSingleValue(xpath);
			if (val != null) {
				// A value counts as true when it contains "true" in any case or the digit 1, so
				// "TRUE", "1" and "10" are true; a present node with other text gives false, not
				// the default.
				return val.Contains("true", StringComparison.OrdinalIgnoreCase) || val.Contains("1");
			}
			return defaultValue;
		}
		public string SelectSingleValue(string xpath, XmlNamespaceManager nsp) {
			return this.DocumentElement.SelectSingleNode(xpath, nsp)?.InnerText;
		}


		public XmlNode InsertChild(string xpath, object value, bool uniq = true) {

			XmlNode FindElement() {
				// The value is put into the query as an XPath string literal; the xpath is used as is.
				return this.DocumentElement.SelectSingleNode(string.Format("//{0}[text()={1}]", xpath, XPathLiteral(Convert.ToString(value))))?.FirstChild;
			}

			XmlNode retVal = null;
			try {
				retVal = FindElement();

				// With uniq true, an element already holding this text is reused and only its text
				// is rewritten; with uniq false a new element is always created.
				if (retVal == null || !uniq) {
					// Example: "items/item" gives index 6, element name "item" and parent path
					// "items", while a bare "item" gives index 0 and is appended to the root.
					int index = Math.Max(xpath.LastIndexOf('/') + 1, 0);
					string currentName = xpath.Substring(index, xpath.Length - index);

					if (index > 0) {
						string parentXpath = xpath.Substring(0, index - 1);
						XmlNode parent = this.DocumentElement.SelectSingleNode(parentXpath);
						// A parent that does not exist yet is created under the root element.
						if (parent == null) {
							// The parent path is used as the element name, so "items" creates an
							// <items> element under the root.
							parent = CreateElement(parentXpath);
							this.DocumentElement.AppendChild(parent);
						}
						if (FindElement() == null || !uniq) {
							retVal = CreateElement(currentName);
							parent.AppendChild(retVal);
						}
					} else {
						retVal = CreateElement(currentName);
						this.DocumentElement.AppendChild(retVal);
					}
				}
				// Any failure, including a null value or an xpath that is not a valid element
				// name, is swallowed and reported as a null result.
				retVal.InnerText = value.ToString();
			} catch {
				return null;
			}
			return retVal;
		}
		private static string XPathLiteral(string s) {
			// Example: a"b is wrapped as 'a"b', and a"b'c becomes concat("a", '"', "b'c"), split
			// at each double quote.
			if (!s.Contains("\"")) return "\"" + s + "\"";
			if (!s.Contains("'")) return "'" + s + "'";
			return "concat(\"" + s.Replace("\"", "\", '\"', \"") + "\")";
		}
		public static string InsertChild(string xmlOuter, string xpath, object value) {
			try {
				using (Xml xDoc = new Xml(xmlOuter)) {
					xDoc.InsertChild(xpath, value);
					return xDoc.ToString();
				}
			} catch {
				// Only a parse failure reaches this catch, because the instance InsertChild
				// swallows its own errors; the input string is then returned as it was.
				return xmlOuter;
			}
		}
		public void ToIStream(IStream stream) {
			if (!string.IsNullOrEmpty(this.ToString())) valvivex.Tools.StreamConventor.ToIStream(this.ToString(), stream);
		}
		public XmlNode Add(string xpath, object value) {
			return InsertUpdateChild(xpath, value);
		}
		public XmlNode InsertUpdateChild(string xpath, object value) {
			XmlNode retVal = null;
			try {
				XmlNode existing = this.DocumentElement.SelectSingleNode(xpath);
				// The first child is normally the element's text node, so the text is replaced in
				// place; an element with no children is updated itself.
				retVal = existing?.FirstChild ?? existing;
				if (retVal == null) {
					// InsertChild sets the text itself. When it fails it returns null, and the
					// assignment below throws into the catch, which returns null.
					retVal = InsertChild(xpath, value);
				}
				retVal.InnerText = value.ToString();
			} catch {
				return null;
			}
			return retVal;
		}
		public static string InsertUpdateChild(string xmlOuter, string xpath, object value) {
			try {
				using (Xml xDoc = new Xml(xmlOuter)) {
					xDoc.InsertUpdateChild(xpath, value);
					return xDoc.ToString();
				}
			} catch {
				return xmlOuter;
			}
		}

		public static Xml Root(string rootName) {
			XDocument xDoc = new XDocument(new XElement(rootName));
			// XElement checks the root name, so a name that is not valid XML throws before any
			// document is created.
			return new Xml(xDoc.Root.ToString());
		}
		public static Xml Cancel(string cause, string message = null) {
			Xml retVal = Root("result");
			// Each Add appends a top-level child, giving
			// <result><cancel>true</cancel><cause>UserCancel</cause></result> when cause is null.
			retVal.Add("cancel", "true");
			retVal.Add("cause", cause ?? "UserCancel");
			if (Helper.IsNotNullOrEmpty(message)) retVal.Add("message", message);
			return retVal;
		}
		public void TagNameToLower() {
			var xDoc = valvivex.Tools.Xml.XmlTool.ToXDocument(this);
			// Taking the child elements of every descendant covers every element except the root,
			// whose name is kept; only the local name survives, so <Item> becomes <item> and
			// namespaces are dropped.
			foreach (var elem in xDoc.Descendants().Elements()) {
				elem.Name = elem.Name.LocalName.ToLower();
			}
			this.LoadXml(xDoc.Root.ToString());
		}
		public bool IsEmpty {
			// A document built from empty input has no child nodes and counts as empty; a lone
			// declaration or comment counts as content.
			get { return this.ChildNodes.Count == 0; }
		}
	}
}
