/*
 * Describes a notification subject by a list of numeric RIDs plus an id and a type. XML calls
 * these id and type, while JSON calls them predmetId and predmetType.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRP_Predmet_Notifikace
    {
        private string _predmetId;
        private string _predmetType;

        /// <summary>
        /// Each number becomes its own &lt;rid&gt; element with no enclosing list element. JSON
        /// writes an array, or nothing when the list is null.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public List<long> RID { get; set; }

        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetId { get => _predmetId.ToJsonValue(); set => _predmetId = value; }

        [XmlElement(ElementName = "type")]
        [JsonProperty(PropertyName = "predmetType", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetType { get => _predmetType.ToJsonValue(); set => _predmetType = value; }
    }
}
