/*
 * Describes a document folder for both XML and JSON serialization, with different element names in
 * each format. The creation date is held once as a nullable DateTime. JSON writes it directly
 * through DateTimeConverter, while XML goes through a string property that formats and parses it.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.DU;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.DTO
{
    [ComVisibleAttribute(false)]
    public class DTO_Common_DokumentSlozka
    {
        private string _slozkaGuid;

        [XmlElement(ElementName = "idslozky")]
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string SlozkaGuid
        {
            get => _slozkaGuid.ToJsonValue(true);
            set => _slozkaGuid = value;
        }

        private string _nazev;
        /// <summary>
        /// Unlike the other members, a null name is written to JSON as null rather than omitted.
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Include)]
        public string Nazev
        {
            get => _nazev.ToJsonValue(true);
            set => _nazev = value;
        }

        private string _autor;

        [XmlElement(ElementName = "autor")]
        [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor
        {
            get => _autor.ToJsonValue(true);
            set => _autor = value;
        }

        private string _verzeRadku;
        [XmlElement(ElementName = "verzeradku")]
        [JsonProperty(PropertyName = "verzeRadku", NullValueHandling = NullValueHandling.Ignore)]
        public string VerzeRadku
        {
            get => _verzeRadku.ToJsonValue(true);
            set => _verzeRadku = value;
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumVytvoreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumVytvoreni { get; set; }

        [XmlElement(ElementName = "datumvytvoreni")]
        [JsonIgnore]
        public string DatumVytvoreniAsString
        {
            // Writes seconds with no fraction or zone, so any milliseconds are lost in XML.
            get => DatumVytvoreni?.ToString("yyyy-MM-ddTHH:mm:ss");  // 2018-08-08T13:14:59
            // Parses with DateTime.TryParse under the current culture; text that does not parse,
            // such as "abc", becomes null instead of throwing.
            set => DatumVytvoreni = value != null && DateTime.TryParse(value, out var dt) ? dt : (DateTime?)null;
        }
    }
}
