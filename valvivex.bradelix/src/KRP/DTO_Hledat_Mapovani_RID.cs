/*
 * Holds a RID and a boolean flag for a search request. JSON carries the flag directly as
 * jenAktualni. XML ignores the bool and reads and writes it as text through JenAktualniAsString.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Hledat_Mapovani_RID
    {

        #region Vlastnosti
        [XmlIgnore]
        [JsonProperty(PropertyName = "jenAktualni")]
        public bool JenAktualni { get; set; }
        [XmlElement(ElementName = "jenaktualni")]
        [JsonIgnore]
        public string JenAktualniAsString
        {
            // Lowercased so XML gets true or false rather than True or False; reading back relies
            // on Helper.ToBool.
            get => JenAktualni.ToString().ToLower();
            set => JenAktualni = Helper.ToBool(value);
        }
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get; set; }
        #endregion

    }// class
}// valvivex.bradelix.KRP
