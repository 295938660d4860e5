/*
 * Request body with a date, two text fields, nested DTO_Common_PolozkyReklamace and
 * DTO_Common_Reklamujici objects, a RID, and two ulozka references. The date and the integer
 * reference each have a typed property for JSON and a string twin for XML, so one stored value
 * backs both formats. Nested objects serialize through their own attributes.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Reklamuj_Udaj
    {
        /// <summary>
        /// Backing fields hold the raw strings. The getters return them through ToJsonValue, which
        /// both XML and JSON output use.
        /// </summary>
        private string _popisReklamace;
        private string _zduvodneni;
        private string _rid;
        private string _ulozkaId;

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumReklamace { get; set; }

        /// <summary>
        /// A null DatumReklamace gives null text, so no &lt;datumreklamace&gt; element is written.
        /// On read, text that TryParse cannot parse leaves the date null instead of raising an
        /// error.
        /// </summary>
        [XmlElement(ElementName = "datumreklamace")]
        [JsonIgnore]
        public string DatumReklamaceString { get => DatumReklamace?.ToString("yyyy-MM-dd"); set => DatumReklamace = DateTime.TryParse(value, out var d) ? d : (DateTime?)null; }

        [XmlElement(ElementName = "popisreklamace")]
        [JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisReklamace { get => _popisReklamace.ToJsonValue(); set => _popisReklamace = value; }

        [XmlElement(ElementName = "polozkyreklamace")]
        [JsonProperty(PropertyName = "polozkyReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkyReklamace PolozkyReklamace { get; set; }

        [XmlElement(ElementName = "reklamujici")]
        [JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Reklamujici Reklamujici { get; set; }

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }

        /// <summary>
        /// An int has no null, so NullValueHandling.Ignore never drops it; 0 is sent when nothing
        /// was assigned.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public int UlozkaRef { get; set; }

        /// <summary>
        /// Example: UlozkaRef 7 is written as "7", and incoming "7" goes through ToInt(0).Value
        /// back to 7.
        /// </summary>
        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore]
        public string UlozkaRefAsString { get => UlozkaRef.ToString(); set => UlozkaRef = value.ToInt(0).Value; }

        /// <summary>
        /// XML names this element "ulozkaid" but JSON uses "ulozka", so the two formats must be
        /// renamed separately.
        /// </summary>
        [XmlElement(ElementName = "ulozkaid")]
        [JsonProperty(PropertyName = "ulozka", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get => _ulozkaId.ToJsonValue(); set => _ulozkaId = value; }

        [XmlElement(ElementName = "zduvodneni")]
        [JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Zduvodneni { get => _zduvodneni.ToJsonValue(); set => _zduvodneni = value; }
    }
}
