/*
 * Request holding a RID and an optional date. The date lives in the nullable Datum, which goes to
 * JSON through DateConverter. XML reads and writes the same date as text through DatumAsString.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_HistoriePojisteni
    {
        private string _rid;

        /// <summary>
        /// Writes the date as yyyy-MM-dd, or null when Datum is null, and XmlSerializer then writes
        /// no element. On read, text that DateTime.TryParse rejects, including null, leaves Datum
        /// null.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [XmlElement(ElementName = "datum")]
        [JsonIgnore]
        public string DatumAsString { get => Datum?.ToString("yyyy-MM-dd"); set => Datum = DateTime.TryParse(value, out var d) ? d : (DateTime?)null; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datum", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? Datum { get; set; }

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }
    }
}
