/*
 * Lookup by a single id under a "data" root; the names differ by format, with XML element "id" but
 * JSON property "krzpid".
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
    public class DTO_Hledat_KRZP
    {
        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string ID { get; set; }
    }
}
