/*
 * Identifies one party of DTO_Slouceni_Zadost by RID, UlozkaId and UlozkaRef, all strings. Every
 * property is JsonIgnore, so this class only appears in XML. JSON reaches the values through the
 * flat properties of DTO_Slouceni_Zadost.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Slouceni_Pacient
    {
        #region Vlastnosti
        [XmlElement(ElementName = "rid")]
        [JsonIgnore]
        public string RID { get; set; }
        [XmlElement(ElementName = "ulozkaid")]
        [JsonIgnore]
        public string UlozkaId { get; set; }
        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore]
        public string UlozkaRef { get; set; }

        #endregion
    }//class
}// namespace
