/*
 * Describes one examination that is read from an XML document rooted at <data> and turned into a
 * JSON object. FromXml builds the whole object, nested facility included, through XmlSerializer;
 * ToJson hands the same instance to Json.NET, which uses the JsonProperty names instead. The ili
 * flag is carried as text in XML and as a nullable boolean in JSON, and IliStr bridges the two.
 */
using valvivex.isin.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.ari
{
    [ComVisible(true)]
    [Serializable]
    [XmlRoot(ElementName = "data")]
    public class Vysetreni
    {
        [XmlElement(ElementName = "zarizeniBase")]
        [JsonProperty(PropertyName = "zarizeniBase")]
        public Zarizeni Zarizeni { get; set; }
        [XmlElement(ElementName = "pacientRID")]
        [JsonProperty(PropertyName = "pacientRID")]
        public long PacientID { get; set; }
        [XmlElement(ElementName = "datumNarozeni")]
        [JsonProperty(PropertyName = "datumNarozeni")]
        public DateTime DatumNarozeni { get; set; }
        [XmlElement(ElementName = "datumVysetreni")]
        [JsonProperty(PropertyName = "datumVysetreni")]
        public DateTime DatumVysetreni { get; set; }
        [XmlElement(ElementName = "hlavniDg")]
        [JsonProperty(PropertyName = "hlavniDg")]
        public string HlavniDg { get; set; }
        [XmlIgnore]
        [JsonProperty(PropertyName = "ili", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Ili { get; set; }
        /// <summary>
        /// XML view of Ili: the getter writes "true", "false" or an empty string; the setter maps
        /// "1" or any casing of "true" to true, any other non-empty text such as "0" to false, and
        /// null or empty to null.
        /// </summary>
        [XmlElement(ElementName = "ili")]
        [JsonIgnore]
        public string IliStr
        {
            get
            {
                if (Ili.HasValue)
                {
                    return Ili.Value.ToString().ToLower();
                }
                return string.Empty;
            }
            set
            {
                Ili = !string.IsNullOrEmpty(value) ? (bool?)(value == "1" || value.ToLower() == "true") : null;
            }
        }
        /// <summary>
        /// In XML each diagnosis is a separate repeated &lt;vedlejsiDg&gt; element with no wrapper;
        /// a null list is left out of the JSON.
        /// </summary>
        [XmlElement(ElementName = "vedlejsiDg")]
        [JsonProperty(PropertyName = "vedlejsiDg", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> VedlejsiDg { get; set; }

        /// <summary>
        /// Throws InvalidOperationException when the XML cannot be deserialized; the empty instance
        /// created first is always replaced by the deserialized one.
        /// </summary>
        [ComVisible(false)]
        internal static Vysetreni FromXml(string xml)
        {
            Vysetreni vysetreni = new Vysetreni();
            XmlSerializer serializer = new XmlSerializer(typeof(Vysetreni));
            using (System.IO.TextReader reader = new System.IO.StringReader(xml))
            {
                vysetreni = (Vysetreni)serializer.Deserialize(reader);
            }
            return vysetreni;
        }

        [ComVisible(false)]
        internal JObject ToJson()
        {
            return JObject.FromObject(this);
        }
    }
}
