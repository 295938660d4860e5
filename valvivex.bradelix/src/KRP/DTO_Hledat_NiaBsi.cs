/*
 * Wraps one string, NiaBsi, as a request body under the XML root data; it uses the element and
 * property name niabsi, and it is left out of JSON when null.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Hledat_NiaBsi
    {

        #region Vlastnosti
        [System.Xml.Serialization.XmlElement(ElementName = "niabsi")]
        [JsonProperty(PropertyName = "niabsi", NullValueHandling = NullValueHandling.Ignore)]
        public string NiaBsi { get; set; }
        #endregion

    }// class
}// namespace
