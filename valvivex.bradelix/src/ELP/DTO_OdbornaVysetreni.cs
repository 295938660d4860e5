/*
 * Wraps one code value under the element "odbornevysetreni" and the key "odborneVysetreni", which
 * is left out of the JSON when null.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [System.Serializable]
    public class DTO_OdbornaVysetreni
    {
        [XmlElement(ElementName = "odbornevysetreni")]
        [JsonProperty(PropertyName = "odborneVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue OdborneVysetreni { get; set; }
    }
}
