/*
 * Notification request types for KRZP. DTO_Notifikace_Zadost_Data holds a list of
 * DTO_Notifikace_Zadost_Predmet, each carrying one pracovnikid, while DTO_Predmet_Notifikace pairs
 * a list of rid strings with a subject id and type.
 */
using System;
using System.Collections.Generic;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Notifikace_Zadost_Data
    {
        /// <summary>
        /// XmlElement on a list makes XmlSerializer write one &lt;predmet&gt; element per item with
        /// no wrapping element; JSON writes an array, or omits the field when the list is null.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Notifikace_Zadost_Predmet> Predmet { get; set; }
    }

    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Notifikace_Zadost_Predmet
    {

        /// <summary>
        /// The property is called RID but its wire name is "pracovnikid" in both formats; JSON
        /// takes the int directly.
        /// </summary>
        [XmlIgnore()]
        [JsonProperty(PropertyName = "pracovnikid", NullValueHandling = NullValueHandling.Ignore)]
        public int RID { get; set; }

        [XmlElement(ElementName = "pracovnikid")]
        [JsonIgnore()]
        public String RIDString
        {
            // An unset id reads "0", so every XML item carries a pracovnikid element.
            get { return RID.ToString(); }
            set { RID = Helper.ToInt(value).Value; }
        }

    }

    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Predmet_Notifikace
    {
        /// <summary>
        /// Each string becomes its own &lt;rid&gt; element in XML and one array entry in JSON.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RID { get; set; }

        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetId { get; set; }

        [XmlElement(ElementName = "type")]
        [JsonProperty(PropertyName = "predmetType", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetType { get; set; }
    }
}
