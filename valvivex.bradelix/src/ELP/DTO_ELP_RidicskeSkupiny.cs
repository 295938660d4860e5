/*
 * Wraps one code-list item as XML element skupina and JSON key skupinaRo, using the serializer's
 * default handling of null.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ELP_RidicskeSkupiny
    {
        [XmlElement("skupina")]
        [JsonProperty("skupinaRo")]
        public DTO_Common_PolozkaCiselniku SkupinaRo { get; set; }
    }
}
