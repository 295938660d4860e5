/*
 * Defines DTO_SZZ_LecivePripravky_Zaznam and a search request. The Zaznam properties set no
 * NullValueHandling, so their nulls follow the serializer's own null handling rather than being
 * ignored as in the other records here. The search request derives from DTO_Common_HeaderItems
 * instead of the patient context and carries its own rid, a validity flag, sort and order.
 * DTO_SZZ_LecivePripravky_Obnovit builds on DTO_SZZ_LecivePripravky_ZmenaStavu rather than on the
 * Zaznam record.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_LecivePripravky_Zaznam : DTO_SZZ_PacientContext
    {
        private string _davkovani;
        

        [JsonProperty(PropertyName="identifikace")]
        [XmlElement(ElementName = "identifikace")]
        public DTO_Common_PolozkaCiselniku Identifikace { get; set; }
        
        [JsonProperty(PropertyName="davkovani")]
        [XmlElement(ElementName = "davkovani")]
        public string Davkovani { get {  return JsonExtensions.ToJsonValue(_davkovani); } set { _davkovani = value; } }
        
        
        /// <summary>
        /// JSON goes through DateTimeConverter, and XML uses the string twin below. Unlike the
        /// date-only fields elsewhere here, this value keeps the time of day.
        /// </summary>
        [JsonProperty(PropertyName = "datumPodani")]
        [JsonConverter(typeof(DateTimeConverter))]
        [XmlIgnore]
        public DateTime? DatumPodani { get; set; }
        [XmlElement(ElementName = "datumpodani")]
        [JsonIgnore]
        public string DatumPodaniAsString
        {
            get
            {
                // The output has seconds precision, a literal T and no offset or fraction. For
                // example, a value at 14:05:09 ends in T14:05:09, and milliseconds are dropped.
                return DatumPodani?.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                // DateTime.TryParse uses the current culture. A null, empty or unparseable string
                // leaves DatumPodani null instead of throwing.
                DatumPodani = DateTime.TryParse(value, out var _result) ? (DateTime?)_result : null;
            }
        } 
    }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_LecivePripravky_Vyhledat : DTO.DTO_Common_HeaderItems
    {
        /// <summary>
        /// Unlike DTO_SZZ_PacientContext, rid here is omitted from JSON when null.
        /// </summary>
        private string _rid;
        private string _sort;
        private string _order;

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string Rid { get {  return JsonExtensions.ToJsonValue(_rid); } set { _rid = value; } }

        /// <summary>
        /// JSON writes the nullable bool directly and leaves it out when null. XML goes through
        /// JenPlatneAsString.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "jenPlatne", NullValueHandling = NullValueHandling.Ignore)]
        public bool? JenPlatne { get; set; }
        [XmlElement(ElementName = "jenplatne")]
        [JsonIgnore]
        public string JenPlatneAsString
        {
            get
            {
                // bool.ToString yields True or False, so XML gets the capitalised form, and
                // reading back relies on the ToBool extension.
                return JenPlatne?.ToString();
            }
            set
            {
                JenPlatne = value.ToBool();
            }
        }

        /// <summary>
        /// Sort and Order are passed on as plain strings; nothing here restricts their values.
        /// </summary>
        [XmlElement(ElementName = "sort")]
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public string Sort { get {  return JsonExtensions.ToJsonValue(_sort); } set { _sort = value; } }
        [XmlElement(ElementName = "order")]
        [JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
        public string Order { get {  return JsonExtensions.ToJsonValue(_order); } set { _order = value; } }
    }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_LecivePripravky_Zalozit : DTO_SZZ_LecivePripravky_Zaznam
    { }
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_LecivePripravky_Obnovit : DTO_SZZ_LecivePripravky_ZmenaStavu
    { }
}
