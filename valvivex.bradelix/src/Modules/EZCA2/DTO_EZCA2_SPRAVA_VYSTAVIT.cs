/*
 * Holds NazevSluzby, Heslo and two nested objects, TechnickyKontakt and Subjekt, under the XML
 * root "data". Unlike the query-style request types, every property here is written to JSON under
 * a camel-case name and none carries QueryProperty.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.EZCA2
{
    /*
     * 
     *        Structure of request data passed to external program
     * 
     */

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_VYSTAVIT
    {
        /// <summary>
        /// NullValueHandling.Ignore leaves a null property out of the JSON entirely instead of
        /// writing null.
        /// </summary>
        [XmlElement("nazevsluzby")]
        [JsonProperty("nazevSluzby", NullValueHandling = NullValueHandling.Ignore)]
        public string NazevSluzby { get; set; }

        [XmlElement("heslo")]
        [JsonProperty("heslo", NullValueHandling = NullValueHandling.Ignore)]
        public string Heslo { get; set; }

        [XmlElement("technickykontakt")]
        [JsonProperty("technickyKontakt", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_EZCA2_COMMON_TECHNICKY_KONTAKT TechnickyKontakt { get; set; }
        [XmlElement("subjekt")]
        [JsonProperty("subjekt", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_EZCA2_COMMON_SUBJEKT Subjekt { get; set; }
    }
}
