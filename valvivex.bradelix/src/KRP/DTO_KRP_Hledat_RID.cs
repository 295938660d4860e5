/*
 * Request carrying only a RID. It is written as <rid> inside a "data" root in XML, or as "rid" in
 * JSON, where a null value is omitted.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_RID
    {
        private string _rid;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }
    }
}
