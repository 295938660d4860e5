/*
 * Reference to one catalog item: catalog code, item code, catalog version and a portal-offer flag.
 * The strings are read back through ToJsonValue(true). The flag is a bool? for JSON, with a string
 * twin for XML over one backing field.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Položka číselníku.
    /// </summary>
    public class DTO_Common_PolozkaCiselniku
    {
        /// <summary>
        /// Kód číselníku.
        /// </summary>
        [XmlElement(ElementName = "ciselnikkod")]
        [JsonProperty(PropertyName = "ciselnikKod", NullValueHandling = NullValueHandling.Ignore)]
        public string CiselnikKod { get => _ciselnikKod.ToJsonValue(true); set => _ciselnikKod = value; }

        private string _ciselnikKod;

        private string _kod;
        /// <summary>
        /// Kód položky..
        /// </summary>
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public string Kod { get => _kod.ToJsonValue(true); set => _kod = value; }

        /// <summary>
        /// Starts as "1.0.0", so a new item carries that version until a setter replaces it,
        /// including when XML input has no "verze" element.
        /// </summary>
        private string _verze = "1.0.0";
        /// <summary>
        /// Verze číselníku
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonProperty(PropertyName = "verze", NullValueHandling = NullValueHandling.Ignore)]
        public string Verze { get => _verze.ToJsonValue(true); set => _verze = value; }

        private bool? _nabizetVNpez;
        /// <summary>
        /// příznak nabídky položky číselníku do klientského portálu 
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "nabizetVNpez", NullValueHandling = NullValueHandling.Ignore)]
        public bool? NabizetVNpez { get => _nabizetVNpez; set => _nabizetVNpez = value; }

        /// <summary>
        /// příznak nabídky položky číselníku do klientského portálu 
        /// </summary>
        [XmlElement(ElementName = "nabizetvnpez")]
        [JsonIgnore]
        public string NabizetVNpezString
        {
            // bool.ToString writes "True" or "False". A null flag gives null, so the element is
            // left out.
            get => _nabizetVNpez?.ToString();
            // Parsing is left to ToBool, and its result becomes the flag.
            set => _nabizetVNpez = value.ToBool();
        }
    }
}
