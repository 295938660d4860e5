/*
 * Wraps a single RID string as a request under the XML root data. A null RID is omitted from JSON,
 * and XmlSerializer writes no rid element for it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Hledat_RID
    {
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get; set; }
    }// class DTO_Hledat_RID
}// namespace
