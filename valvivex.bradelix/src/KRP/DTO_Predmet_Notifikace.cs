/*
 * Describes the subject of a notification: a list of numeric RIDs plus an id and a type. It
 * declares no XmlRoot of its own, unlike the request classes beside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Predmet_Notifikace
    {
        /// <summary>
        /// Each Int64 becomes a separate rid element in XML and one number in a JSON array.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public List<Int64> RID { get; set; }
        /// <summary>
        /// XML names these two strings id and type, while JSON names them predmetId and
        /// predmetType.
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetId { get; set; }
        [XmlElement(ElementName = "type")]
        [JsonProperty(PropertyName = "predmetType", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetType { get; set; }
    }//class
}// namespace
