/*
 * Holds a NarodniKod code value, one SkupinaRO code value and an optional text, each left out of
 * the JSON when null.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [System.Serializable]
    public class DTO_NarodniKod
    {
        [XmlElement(ElementName = "narodnikod")]
        [JsonProperty(PropertyName = "narodniKod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue NarodniKod { get; set; }

        /// <summary>
        /// This is a single value, whereas DTO_HarmonizovanyKod keeps SkupinaRO as a list under the
        /// same XML and JSON names.
        /// </summary>
        [XmlElement(ElementName = "skupinaro")]
        [JsonProperty(PropertyName = "skupinaRo", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue SkupinaRO { get; set; }

        [XmlElement(ElementName = "upresnenitext")]
        [JsonProperty(PropertyName = "upresneniText", NullValueHandling = NullValueHandling.Ignore)]
        public string UpresneniText { get; set; }

    }
}
