/*
 * Identifies one subject by RID and serves as the item type of predmet lists. The raw value sits
 * in _rid and is read back through ToJsonValue.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRP_Notifikace_Zadost_Predmet
    {
        private string _rid;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }
    }
}
