using valvivex.nia.extended;
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.nia.extended
{
    /// <summary>
    /// Třída, která slouží pro práci s IStreamem a XML, XmlDocument xml provedením XmlDocument
    /// </summary>
    public class Xml : XmlDocument, IDisposable
    {
        /// <summary>
        /// Returns true if the document is empty
        /// </summary>
        public bool IsEmpty => base.ChildNodes.Count == 0;

        /// <summary>
        /// Zakládá novou instanci třídy s XML malým x
        /// </summary>
        public Xml() : base()
        {
            base.XmlResolver = null;
        }
        /// <summary>
        /// Zakládá novou instanci třídy s XML v provedení výchozího typu
        /// </summary>
        /// <param name="xml"></param>
        public Xml(string xml) : base()
        {
            // object adapted for security
            base.XmlResolver = null;
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }
            // A string is loaded as a file only if it has no invalid path characters and is
            // rooted. For example, C:\data\a.xml is loaded from disk, while <a/> contains '<', an
            // invalid path character, and is parsed as markup. A relative name like a.xml is also
            // parsed as markup and fails.
            bool lLoadFromFile = xml.IndexOfAny(Path.GetInvalidPathChars()) == -1;
            if (lLoadFromFile)
            {
                lLoadFromFile = Path.IsPathRooted(xml);
            }
            if (lLoadFromFile)
            {
                this.Load(xml);
            }
            else
            {
                this.LoadXml(xml);
            }
        }


        /// <summary>
        /// Zakládá novou instanci třídy s XML v provedení IStream
        /// </summary>
        /// <param name="xml">IStream interface</param>
        public Xml(IStream xml)
            : base()
        {
            base.XmlResolver = null;
            String xmlString = StreamConventor.toString(xml);
            if (String.IsNullOrEmpty(xmlString)) return;
            base.LoadXml(xmlString);
        }
        /// <summary>
        /// Zakládá novou instanci třídy s XML v provedení System.XML.XmlDocument
        /// </summary>
        /// <param name="xml">XML namespace System.XML.XmlDocument</param>
        public Xml(XmlDocument xml) : base()
        {
            base.XmlResolver = null;
            if (xml == null)
            {
                return;
            }
            // A document without a root element leaves this one empty instead of failing in
            // LoadXml.
            if (xml.DocumentElement == null)
            {
                return;
            }
            base.LoadXml(xml.OuterXml);
        }

        /// <summary>
        /// Uvolní paměť
        /// </summary>
        public new void Dispose()
        {
            // Only empties the content; the instance stays usable.
            if (this != null) this.RemoveAll();
        }

        /// <summary>
        /// Prevede dokument xml do jednoho stringu
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            return base.OuterXml;
        }

        /// <summary>
        /// Přiřazení nového obsahu Xml ze provedení System.Xml.XmlDocumentu
        /// </summary>
        /// <param name="newXml"></param>
        public void Assign(XmlDocument newXml)
        {
            this.Assign(newXml.OuterXml);
        }

        /// <summary>
        /// Proveď výmenu obsahu dat v XML straping objektu
        /// </summary>
        /// <param name="newXml"></param>
        public void Assign(string newXml)
        {
            // The old content is removed first, so if newXml fails to parse, the exception
            // propagates and the document is left without it.
            base.RemoveAll();
            base.LoadXml(newXml);
        }

        /// <summary>
        /// Selectuje hodnotu uzlk podle cesty v dokumentu. Jinak vrací null, takže namespace xpath nenalezen
        /// </summary>
        /// <param name="xpath">cesta xpath dokumentu</param>
        /// <returns></returns>
        public string SelectSingleValue(string xpath)
        {
            // The path is evaluated from the root element. On an empty document DocumentElement is
            // null and this throws.
            return base.DocumentElement.SelectSingleNode(xpath)?.InnerText;
        }

        /// <summary>
        /// Selectuje hodnotu z XML podle cesty. Pokud je xpath nalezen, jeho hodnota vratena, nebo v legacy jako System.Int32 -- jinak vrací defaultValue hodnotu
        /// </summary>
        /// <param name="xpath">Cesta uzlu v xml</param>
        /// <param name="defaultValue">Výchozí hodnota pokud není hodnota cesty nalezena</param>
        /// <returns>Hodnota cesty xpath, nebe -- jinak defaultValue</returns>
        public int? SelectSingleInt(string xpath, int? defaultValue = default(int?))
        {
            var result = SelectSingleValue(xpath);
            // Missing or non-integer text returns defaultValue: "42" gives 42, while "4.2" gives
            // defaultValue.
            if (int.TryParse(result, out int resultInt))
            {
                return resultInt;
            }
            return defaultValue;
        }

        /// <summary>
        /// Selectuje hodnotu v hlavním uzlu dle cesty, pokud je dodaný namas manager
        /// </summary>
        /// <param name="xpath">Cesta v dokumentu</param>
        /// <param name="nsp">Namespace Manager</param>
        /// <returns></returns>
        public string SelectSingleValue(string xpath, XmlNamespaceManager nsp)
        {
            return base.DocumentElement.SelectSingleNode(xpath, nsp)?.InnerText;
        }
        /// <summary>
        /// Vloží zadan, hodotu do uzlu dodaneho v konstruktoru v xml (1. lvl) dostupný jako statická funkce - aplikační namespace statické.
        /// Pokud je uzel existující, aplikace vrací hotnotu nově vloženého uzlu (value parameter). Pokud uzel neexistuje, vloží připraven. Při nemožnosti vložit nebo provést jinak, vrací hodnotu null v uzlu.
        /// </summary>
        /// <param name="xpath">Cesta v dokumentu</param>
        /// <param name="value">Hodnota elementu</param>
        /// <returns></returns>
        public XmlNode InsertChild(string xpath, object value)
        {
            XmlNode node = null;
            try
            {
                // The FirstChild of the match, usually its text node, or the match itself when it
                // has no children, is returned as found, and
                // value is not applied. Without a match, a new element named after the last path
                // step is appended to the root, not to the path's parent: "a/b/c" adds <c>
                // directly under the root.
                var match = base.DocumentElement.SelectSingleNode(xpath);
                node = match?.FirstChild ?? match;
                if (node == null)
                {
                    if (value != null)
                    {
                        //zjištění směru poslední pomlčky
                        int index = xpath.LastIndexOf('/') + 1;
                        // LastIndexOf gives -1 when there is no slash, so index becomes 0 and the
                        // whole xpath is the name.
                        if (index < 0) index = 0;
                        string nodeName = xpath.Substring(index, xpath.Length - index);
                        node = this.CreateElement(nodeName);
                        node.InnerText = value.ToString();
                        this.DocumentElement.AppendChild(node);
                    }
                }
            }
            catch { return null; }
            return node;
        }

        /// <summary>
        /// Metoda poslouží pro vložení child XML dokumnetu do dokumentu ve statickém provedení, kde vstupem je dokumnetu XML v provedení stringu
        /// </summary>
        /// <param name="xmlOuter">Dokument v plném provedení Xml</param>
        /// <param name="xpath">Cesta umístění v hlavičce dokumentu</param>
        /// <param name="value">Hodnota pro vložení pokud je null, nelze vložít</param>
        /// <returns>Str</returns>
        public static string InsertChild(string xmlOuter, string xpath, object value)
        {
            try
            {
                // Any failure, including an unparsable xmlOuter, returns xmlOuter unchanged.
                using (Xml doc = new Xml(xmlOuter))
                {
                    doc.InsertChild(xpath, value);
                    return doc.ToString();
                }
            }
            catch { return xmlOuter; }
        }

        /// <summary>
        /// Zapsání celého dokumentu do výstupního Streamu
        /// </summary>
        /// <param name="stream"></param>
        public void ToIStream(IStream stream)
        {
            if (!String.IsNullOrEmpty(this.ToString()))
                StreamConventor.stringToIStream(stream, this.ToString());
        }

        /// <summary>
        /// Vložení element do dokumentu, pokud již existuje, koriguje jeho obsah o obsah.
        /// </summary>
        /// <param name="xpath">Cesta uzlu v dokumentu</param>
        /// <param name="value">Hodnota pro vložení pokud je null, nelze vložít</param>
        /// <returns>XmlNode potomek dokumentu Xml, nebo null v předání pokud data nevložena</returns>
        public XmlNode InsertUpdateChild(string xpath, object value)
        {
            XmlNode node = null;
            try
            {
                node = base.DocumentElement.SelectSingleNode(xpath)?.FirstChild;
                if (node == null)
                {
                    node = this.InsertChild(xpath, value);
                }
                // A null value throws here and the catch returns null, so nothing is inserted or
                // changed.
                node.InnerText = value.ToString();
            }
            catch { return null; }
            return node;
        }

        /// <summary>
        /// Metoda poslouží pro vložení child XML dokumnetu do dokumentu ve statickém provedení, kde vstupem je dokumnetu XML v provedení stringu
        /// </summary>
        /// <param name="xmlOuter">Dokument v plném provedení Xml</param>
        /// <param name="xpath">Cesta umístění v hlavičce dokumentu</param>
        /// <param name="value">Hodnota pro vložení pokud je null, nelze vložít</param>
        /// <returns>Str</returns>
        public static string InsertUpdateChild(string xmlOuter, string xpath, object value)
        {
            try
            {
                using (Xml doc = new Xml(xmlOuter))
                {
                    doc.InsertUpdateChild(xpath, value);
                    return doc.ToString();
                }
            }
            catch { return xmlOuter; }
        }

        /// <summary>
        /// Převede všechny tagy v xml dokumentu do jejich lower case zápisu češtiny
        /// </summary>
        public void TagNameToLower()
        {
            var doc = XmlTool.ToXDocument(this);
            // Descendants() excludes the root, and Elements() then takes their children, so only
            // elements two or more levels below the root are renamed: in <A><B><C/></B></A> only C
            // becomes c. Namespaces are dropped, and ToLower uses the current culture.
            foreach (var elem in doc.Descendants().Elements())
                elem.Name = elem.Name.LocalName.ToLower();
            // Reloads from the root element only, so any XML declaration is dropped.
            this.LoadXml(doc.Root.ToString());
        }
    }
}
