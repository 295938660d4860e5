/*
 * Request to cancel a subscription, identified by IdSubskripce together with SubjektId and
 * SubjektTyp, all plain strings under a "data" root. Each is left out of both JSON and XML when
 * null.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Zrusit_Odber
    {
        [XmlElement(ElementName = "idsubskripce")]
        [JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
        public string IdSubskripce { get; set; }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get; set; }

        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get; set; }
    }
}
