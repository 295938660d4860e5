/*
 * Defines the record that both DTO_SZZ_Alergie_Zalozit and DTO_SZZ_Alergie_Zmenit carry, on top of
 * the patient context from DTO_SZZ_PacientContext. Each property has a Newtonsoft.Json name and an
 * XmlSerializer element name, so one object can be read or written as lowercase XML elements or
 * camelCase JSON. String values are stored as set and read back through
 * JsonExtensions.ToJsonValue. The date is held once as a nullable DateTime, and a string twin is
 * used only for XML.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_Alergie_Zaznam : DTO_SZZ_PacientContext
    {
        /// <summary>
        /// These backing fields keep the assigned value unchanged. Only the getters apply
        /// JsonExtensions.ToJsonValue, so a read can differ from what was assigned.
        /// </summary>
        private string _nazev;
        private string _poznamka;
        
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        
        public string Nazev
        {
            get
            {
                return JsonExtensions.ToJsonValue(_nazev);
            }
            set
            {
                _nazev = value;
            }
        }

        /// <summary>
        /// NullValueHandling.Ignore leaves each null code-list reference out of JSON. In XML, the
        /// element names are the JSON names in lower case.
        /// </summary>
        [JsonProperty(PropertyName = "alergen",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "alergen")]
        public DTO_Common_PolozkaCiselniku Alergen { get; set; }
        
        [JsonProperty(PropertyName = "kategorieAlergenu",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "kategoriealergenu")]
        public DTO_Common_PolozkaCiselniku KategorieAlergenu { get; set; }
        
        [JsonProperty(PropertyName = "kriticnost",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "kriticnost")]
        public DTO_Common_PolozkaCiselniku Kriticnost { get; set; }
        
        [JsonProperty(PropertyName = "typReakce",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "typreakce")]
        public DTO_Common_PolozkaCiselniku TypReakce { get; set; }
        
        /// <summary>
        /// Because XmlElement is on a list, XML writes one manifestacereakce element per item with
        /// no wrapping element, and a null list writes none.
        /// </summary>
        [JsonProperty(PropertyName = "manifestaceReakce",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "manifestacereakce")]
        public List<DTO_Common_PolozkaCiselniku> ManifestaceReakce { get; set; }
        
        [JsonProperty(PropertyName = "zavaznostReakce",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "zavaznostreakce")]
        public DTO_Common_PolozkaCiselniku ZavaznostReakce { get; set; }
        
        /// <summary>
        /// JSON reads and writes this value through DateConverter. XmlSerializer skips it and uses
        /// DatumZjisteniAsString, so both views share this one nullable value.
        /// </summary>
        [JsonProperty(PropertyName = "datumZjisteni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        [XmlIgnore]
        public DateTime? DatumZjisteni { get; set; }
        [XmlElement(ElementName = "datumzjisteni")]
        [JsonIgnore]
        public string DatumZjisteniAsString
        {
            get
            {
                // A null date gives a null string, which XmlSerializer leaves out. Otherwise only
                // the date part is written, as year, month and day joined by hyphens, with no
                // time.
                return DatumZjisteni?.ToString("yyyy-MM-dd");
            }
            set
            {
                // Parsing is handed to the TryToDateTime extension, and its result replaces the
                // stored date, including when it is null.
                DatumZjisteni = value.TryToDateTime();
            }
        } 

        /// <summary>
        /// Same pattern as Nazev: the value is stored raw, read through JsonExtensions.ToJsonValue,
        /// and omitted from JSON when null.
        /// </summary>
        [JsonProperty(PropertyName="poznamka",NullValueHandling = NullValueHandling.Ignore)]
        [XmlElement(ElementName = "poznamka")]
        public string Poznamka { get {  return JsonExtensions.ToJsonValue(_poznamka); } set { _poznamka = value; } }
    }

    /// <summary>
    /// Zalozit and Zmenit only add the XML root name data, so both accept exactly the same fields.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Alergie_Zalozit : DTO_SZZ_Alergie_Zaznam
    { }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Alergie_Zmenit : DTO_SZZ_Alergie_Zaznam
    { }
}
