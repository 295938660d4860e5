/*
 * Gathers one request body under the XML root data. It holds a list of
 * DTO_Notifikace_Zadost_Predmet entries, a DTO_Notifikace_Prijemce, a channel type and a subject
 * id and type. All values are plain properties with no conversion between the formats.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zalozit_Odber
    {
        #region Vlastnosti
        /// <summary>
        /// Each list entry becomes its own predmet element in XML, with no container element around
        /// them.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Notifikace_Zadost_Predmet> Predmet { get; set; }
        [XmlElement(ElementName = "prijemci")]
        [JsonProperty(PropertyName = "prijemci", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Notifikace_Prijemce Prijemci { get; set; }
        /// <summary>
        /// Include writes a missing channel type to JSON as an explicit null, while null values of
        /// the other members are left out.
        /// </summary>
        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
        public string KanalTyp { get; set; }
        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get; set; }
        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get; set; }
        #endregion

    }// class DTO_Zalozit_Odber : 
}// namespace
