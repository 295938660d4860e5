/*
 * Pairs a RID with a DocasnyRID as one request body under the XML root data. Both are strings
 * stored as given and dropped from JSON when null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Priradit_Docasny_RID
    {
        #region Vlastnosti
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get; set; }

        /// <summary>
        /// Spelled docasnyrid in XML but docasnyRid in JSON.
        /// </summary>
        [XmlElement(ElementName = "docasnyrid")]
        [JsonProperty(PropertyName = "docasnyRid", NullValueHandling = NullValueHandling.Ignore)]
        public string DocasnyRID { get; set; }
        #endregion

    }// class DTO_Priradit_Docasny_RID
}// namespace
