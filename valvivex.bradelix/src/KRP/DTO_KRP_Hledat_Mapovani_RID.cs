/*
 * Request with a RID and a JenAktualni flag. The bool goes to JSON directly and, being
 * non-nullable, is always written. XML reads and writes the flag as text through
 * JenAktualniAsString.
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
    public class DTO_KRP_Hledat_Mapovani_RID
    {
        private string _rid;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "jenAktualni")]
        public bool JenAktualni { get; set; }

        /// <summary>
        /// True becomes "True" from ToString and "true" after ToLower. Incoming text is turned back
        /// into the bool by ToBool.
        /// </summary>
        [XmlElement(ElementName = "jenaktualni")]
        [JsonIgnore]
        public string JenAktualniAsString { get => JenAktualni.ToString().ToLower(); set => JenAktualni = value.ToBool(); }
    }
}
