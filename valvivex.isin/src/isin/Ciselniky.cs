/*
 * Holds a list of code and name pairs and converts it between XML and JSON. Parse reads XML into a
 * Ciselniky whose Result wraps the item list. The SaveTo methods write the same tree back as an
 * XmlDocument, an XML string or a JObject. Dispose empties the list and sets it to null, so any
 * save has to come before it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    [ComVisible(false)
    , ClassInterface(ClassInterfaceType.None)
    , Guid("CDFD93DA-CC18-4A6B-AFC7-CD86A3178A9B")]
    public class Ciselniky : IDisposable
    {
        /// <summary>
        /// A private property is skipped by XmlSerializer, so this attribute has no effect there;
        /// the items are written and read through the public Result property below. JObject.FromObject also
        /// reads public members only.
        /// </summary>
        [XmlElement("result")]
        private CiselnikyResult root { get; set; } = new CiselnikyResult();

        [XmlElement("result")]
        [JsonProperty("result")]
        public CiselnikyResult Result { get { return this.root; } set { this.root = value; } }

        public void Dispose()
        {
            this.root.Dispose();
        }

        public XmlDocument SaveToXml()
        {
            XmlDocument doc = new XmlDocument();
            // The writer returned by AppendChild fills doc when it is closed, so the document is
            // returned only after the using block ends.
            using (XmlWriter writer = doc.CreateNavigator().AppendChild())
            {
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                serializer.Serialize(writer, this);
            }
            return doc;
        }

        public string SaveToXmlStr()
        {
            var serializer = new XmlSerializer(this.GetType());
            string retStr = "";
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, this);
                    retStr = sw.ToString();
                }
            }
            return retStr;
            
        }

        public JObject SaveToJson()
        {
            // Json.NET takes names from JsonProperty or else from the member name, so one item
            // comes out as {"result":{"item":[{"Kod":...,"Nazev":...}]}}.
            return JObject.FromObject(this);
        }

        public static Ciselniky Parse(string data)
        {
            // Ciselniky has no XmlRoot, so the expected root element is named Ciselniky and holds
            // one result element.
            XmlSerializer ser = new XmlSerializer(typeof(Ciselniky));
            using (TextReader tr = new StringReader(data))
            {
                return (Ciselniky)ser.Deserialize(tr);
            }
        }
    }

    [XmlRoot(ElementName = "item")]
    public class CiselnikyItem
    {
        [XmlElement(ElementName = "kod")]
        public string Kod { get; set; }
        [XmlElement(ElementName = "nazev")]
        public string Nazev { get; set; }
    }

    [XmlRoot(ElementName = "result")]
    public class CiselnikyResult : IDisposable
    {
        /// <summary>
        /// Each entry is written as its own item element directly under result, with no wrapper
        /// element, and carries the kod and nazev children from CiselnikyItem.
        /// </summary>
        [XmlElement(ElementName = "item")]
        public List<CiselnikyItem> item { get; set; } = new List<CiselnikyItem>();

        public void Dispose()
        {
            this.item.Clear();
            this.item = null;
        }
    }
}
