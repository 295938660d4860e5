/*
 * Identifies the party filing the claim by subject id, contact e-mail, first and last name, and
 * subject type, for both XML and JSON.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [System.Serializable]
    public class DTO_Reklamujici
    {

        /// <summary>
        /// SubjektId is a plain int, so NullValueHandling.Ignore never drops it: an unset id is
        /// serialized as 0 in both JSON and XML.
        /// </summary>
        [XmlElement(ElementName = "idsubjektu")]
        [JsonProperty(PropertyName = "idSubjektu", NullValueHandling = NullValueHandling.Ignore)]
        public int SubjektId { get; set; }

        [XmlElement(ElementName = "email")]
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get; set; }

        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get; set; }

        [XmlElement(ElementName = "typsubjektu")]
        [JsonProperty(PropertyName = "typSubjektu", NullValueHandling = NullValueHandling.Ignore)]
        public string TypSubjektu { get; set; }
    }
}
