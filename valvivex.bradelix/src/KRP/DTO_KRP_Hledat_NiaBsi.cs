/*
 * Wraps a single NiaBsi value under a "data" XML root. In JSON it is written under "niabsi" and
 * left out when null.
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
    public class DTO_KRP_Hledat_NiaBsi
    {
        private string _niaBsi;

        [XmlElement(ElementName = "niabsi")]
        [JsonProperty(PropertyName = "niabsi", NullValueHandling = NullValueHandling.Ignore)]
        public string NiaBsi { get => _niaBsi.ToJsonValue(); set => _niaBsi = value; }
    }
}
