/*
 * Pairs a code with its version. Verze starts as "1.0.0", so that version is serialized unless
 * another is set, and null members are left out of the JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    public class DTO_CiselnikValue
    {
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public string Kod { get; set; }

        [XmlElement(ElementName = "verze")]
        [JsonProperty(PropertyName = "verze", NullValueHandling = NullValueHandling.Ignore)]
        public string Verze { get; set; } = "1.0.0";
    }
}
