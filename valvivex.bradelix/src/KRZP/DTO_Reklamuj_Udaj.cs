/*
 * Complaint request under a "data" root: a timestamp, two text fields, nested DTO_PolozkyReklamace
 * and DTO_Reklamujici objects, and three ids. JSON handles DatumReklamace through
 * DateTimeConverter, while XML uses DatumReklamaceString, which renders it in UTC to the
 * millisecond and rejects text it cannot parse.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Reklamuj_Udaj
    {
        [XmlIgnore()]
        [JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(valvivex.bradelix.DTO.DateTimeConverter))]
        public DateTime DatumReklamace { get; set; }

        [XmlElement(ElementName = "datumreklamace")]
        [JsonIgnore()]
        public String DatumReklamaceString
        {
            // The value is converted to UTC before the literal Z is added.
            get { return DatumReklamace.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"); }
            // DateTime.TryParse turns a string ending in Z into local time, and the getter
            // converts it back, so the same instant survives a round trip.
            set
            {
                DateTime d;
                // Any text TryParse rejects, including an empty element, throws here;
                // XmlSerializer reports this wrapped in an InvalidOperationException.
                if (!DateTime.TryParse(value, out d))
                    throw new System.Exception("Neplatný formát data v elementu 'datumReklamace'");
                DatumReklamace = d;
            }
        }

        [XmlElement(ElementName = "popisreklamace")]
        [JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisReklamace { get; set; }

        [XmlElement(ElementName = "zduvodneni")]
        [JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Zduvodneni { get; set; }

        [XmlElement(ElementName = "polozkyreklamace")]
        [JsonProperty(PropertyName = "polozkyReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_PolozkyReklamace PolozkyReklamace { get; set; }

        [XmlElement(ElementName = "reklamujici")]
        [JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Reklamujici Reklamujici { get; set; }

        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string ID { get; set; }

        /// <summary>
        /// The names differ by format: "ulozkaid" in XML, "ulozka" in JSON.
        /// </summary>
        [XmlElement(ElementName = "ulozkaid")]
        [JsonProperty(PropertyName = "ulozka", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get; set; }

        /// <summary>
        /// Unlike the KRP search, the reference stays a string here, so it goes out unparsed in
        /// both formats.
        /// </summary>
        [XmlElement(ElementName = "ulozkaref")]
        [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRef { get; set; }
    }
}
