/*
 * Request with a RID and an optional date. The typed Datum serves JSON via DateConverter, and the
 * string DatumAsString serves XML, so both formats share one stored value.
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
    public class DTO_KRP_Hledat_Historie_Lekaru
    {
        private string _rid;

        /// <summary>
        /// A missing Datum yields null text and no &lt;datum&gt; element. Unparseable input sets
        /// Datum to null without throwing, so a bad date silently becomes "no date".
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
