/*
 * Holds a facility's two identifiers and converts between an XML fragment rooted at <data> with
 * <pcz> and <icp> elements and a JSON object that leaves out either identifier when it is null.
 * Within Vysetreni it is nested under zarizeniBase.
 */
using valvivex.isin.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.ari
{
    [ComVisible(true)]
    [Serializable]
    [XmlRoot("data")]
    public class Zarizeni
    {
        [XmlElement(ElementName = "pcz")]
        [JsonProperty(PropertyName = "pcz", NullValueHandling = NullValueHandling.Ignore)]
        public string Pcz { get; set; }
        [XmlElement(ElementName = "icp")]
        [JsonProperty(PropertyName = "icp", NullValueHandling = NullValueHandling.Ignore)]
        public string Icp { get; set; }

        /// <summary>
        /// Deserializes a standalone &lt;data&gt; document; an absent element leaves its property
        /// null.
        /// </summary>
        [ComVisible(false)]
        internal static Zarizeni FromXml(string xmlData)
        {
            Zarizeni zarizeni = new Zarizeni();
            XmlSerializer serializer = new XmlSerializer(typeof(Zarizeni));
            using (System.IO.TextReader reader = new System.IO.StringReader(xmlData))
            {
                zarizeni = (Zarizeni)serializer.Deserialize(reader);
            }
            return zarizeni;
        }

        [ComVisible(false)]
        internal JObject ToJson()
        {
            return JObject.FromObject(this);
        }
    }
}
