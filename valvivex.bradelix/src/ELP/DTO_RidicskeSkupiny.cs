/*
 * Wraps one group code value, read from the XML element "skupina" and written as the JSON key
 * "skupinaRo".
 */
using valvivex.bradelix.DTO;
using System.Xml.Serialization; 

namespace valvivex.bradelix.ELP
{
    [System.Serializable]
    public class DTO_RidicskeSkupiny
    {
        [XmlElement("skupina")]
        [Newtonsoft.Json.JsonProperty("skupinaRo")]
        public DTO_CiselnikValue SkupinaRo { get; set; }
    }
}
