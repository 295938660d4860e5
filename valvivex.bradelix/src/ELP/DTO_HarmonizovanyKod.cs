/*
 * Holds a HarmonizovanyKod code value, a list of SkupinaRO code values and an optional text, each
 * left out of the JSON when null.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [System.Serializable]
    public class DTO_HarmonizovanyKod
    {
        [XmlElement(ElementName = "harmonizovanykod")]
        [JsonProperty(PropertyName = "harmonizovanyKod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue HarmonizovanyKod { get; set; }

        /// <summary>
        /// Because this list carries XmlElement, each entry is written as its own repeated
        /// "skupinaro" element with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "skupinaro")]
        [JsonProperty(PropertyName = "skupinaRo", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_CiselnikValue> SkupinaRO { get; set; }

        [XmlElement(ElementName = "upresnenitext")]
        [JsonProperty(PropertyName = "upresneniText", NullValueHandling = NullValueHandling.Ignore)]
        public string UpresneniText { get; set; }
    }
}
