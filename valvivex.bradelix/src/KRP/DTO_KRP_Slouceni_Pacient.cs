/*
 * One patient in a merge request, holding RID, UlozkaId and UlozkaRef as strings. Every property
 * is JsonIgnore, so this object appears only in XML. DTO_KRP_Slouceni_Zadost exposes the same
 * values to JSON as flat fields.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRP_Slouceni_Pacient
    {
        private string _rid;
        private string _ulozkaId;
        private string _ulozkaRef;

        [XmlElement(ElementName = "rid")]
        [JsonIgnore]
        public string RID { get => _rid.ToJsonValue(); set => _rid = value; }

        [XmlElement(ElementName = "ulozkaid")]
        [JsonIgnore]
        public string UlozkaId { get => _ulozkaId.ToJsonValue(); set => _ulozkaId = value; }

        /// <summary>
        /// UlozkaRef is stored and read here as text through ToJsonValue, with no integer
        /// conversion.
        /// </summary>
        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore]
        public string UlozkaRef { get => _ulozkaRef.ToJsonValue(); set => _ulozkaRef = value; }
    }
}
