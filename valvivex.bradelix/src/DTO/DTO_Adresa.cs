/*
 * Holds one address for exchange in both XML and JSON. Each property maps to a lowercase XML
 * element and a camelCase JSON key, and null values are left out of the JSON. The postal code and
 * the two house numbers are nullable ints on the JSON side. XML reads and writes them through
 * companion string properties. Because the int property carries XmlIgnore and its string twin
 * carries JsonIgnore, each format sees only one of the pair, and both share the same stored value.
 */
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.DTO
{
    [System.Serializable]
    public class DTO_Adresa : DTO_ElementMetadata
    {
        /// <summary>
        /// A missing element leaves the key out of the JSON.
        /// </summary>
        [XmlElement(ElementName = "ruianid")]
        [JsonProperty(PropertyName = "ruianId", NullValueHandling = NullValueHandling.Ignore)]
        public long? RuianId { get; set; }

        [XmlElement(ElementName = "stat")]
        [JsonProperty(PropertyName = "stat", NullValueHandling = NullValueHandling.Ignore)]
        public string Stat { get; set; }

        [XmlElement(ElementName = "obec")]
        [JsonProperty(PropertyName = "obec", NullValueHandling = NullValueHandling.Ignore)]
        public string Obec { get; set; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "psc", NullValueHandling = NullValueHandling.Ignore)]
        public int? Psc { get; set; }

        [XmlElement(ElementName = "psc")]
        [JsonIgnore]
        public string PscAsString
        {
            // When Psc has no value, Nullable ToString gives an empty string, so an empty psc
            // element is written. The house-number twins below return null instead, so their
            // elements are left out.
            get { return this.Psc.ToString(); }
            set
            {
                // Spaces are removed before conversion, so " 110 00 " becomes "11000" before it is
                // handed to ToInt.
                Psc = value.Trim().Replace(" ", "").ToInt();
            }
        }

        [XmlElement(ElementName = "ulice")]
        [JsonProperty(PropertyName = "ulice", NullValueHandling = NullValueHandling.Ignore)]
        public string Ulice { get; set; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "cisloPopisne", NullValueHandling = NullValueHandling.Ignore)]
        public int? CisloPopisne { get; set; }

        /// <summary>
        /// Unlike PscAsString, the incoming text goes to ToInt as it is, without trimming or
        /// removing spaces.
        /// </summary>
        [XmlElement(ElementName = "cislopopisne")]
        [JsonIgnore]
        public string CisloPopisneAsString { get => this.CisloPopisne?.ToString(); set => this.CisloPopisne = value.ToInt(); }

        [XmlIgnore]
        [JsonProperty(PropertyName = "cisloEvidencni", NullValueHandling = NullValueHandling.Ignore)]
        public int? CisloEvidencni { get; set; }

        [XmlElement(ElementName = "cisloevidencni")]
        [JsonIgnore]
        public string CisloEvidencniAsString { get => this.CisloEvidencni?.ToString(); set => this.CisloEvidencni = value.ToInt(); }

        [XmlElement(ElementName = "cisloorientacni")]
        [JsonProperty(PropertyName = "cisloOrientacni", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloOrientacni { get; set; }

        [XmlElement(ElementName = "cislojine")]
        [JsonProperty(PropertyName = "cisloJine", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloJine { get; set; }

        [XmlElement(ElementName = "pobox")]
        [JsonProperty(PropertyName = "poBox", NullValueHandling = NullValueHandling.Ignore)]
        public string POBox { get; set; }

        [XmlElement(ElementName = "popis")]
        [JsonProperty(PropertyName = "popis", NullValueHandling = NullValueHandling.Ignore)]
        public string Popis { get; set; }
    }
}
