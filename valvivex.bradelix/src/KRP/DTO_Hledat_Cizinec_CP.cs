/*
 * Search request carrying CisloPojistence and StatniObcanstvi as plain strings under a "data" XML
 * root; JSON leaves out whichever is null.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Hledat_Cizinec_CP
    {
        /// <summary>
        /// XML uses the all-lowercase element name and JSON the camel-case one, so the two formats
        /// cannot share one name map.
        /// </summary>
        [XmlElement(ElementName = "cislopojistence")]
        [JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloPojistence { get; set; }

        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get; set; }

    }
}
