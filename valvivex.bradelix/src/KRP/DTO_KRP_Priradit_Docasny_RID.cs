/*
 * Pairs a RID with a DocasnyRID under a "data" XML root. Both strings keep their raw value in
 * backing fields and pass through ToJsonValue when read.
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
    public class DTO_KRP_Priradit_Docasny_RID
    {
        private string _rid;
        private string _docasnyRid;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }

        /// <summary>
        /// The JSON key keeps RID in upper case ("docasnyRID"), while XML uses "docasnyrid".
        /// </summary>
        [XmlElement(ElementName = "docasnyrid")]
        [JsonProperty(PropertyName = "docasnyRID", NullValueHandling = NullValueHandling.Ignore)]
        public string DocasnyRID { get => _docasnyRid.ToJsonValue(); set => _docasnyRid = value; }
    }
}
