/*
 * Header part of a record. It nests a code-list item for the type and a DTO_Zadanka_Zadatel, and
 * adds three strings and a list. Each member has a lowercase XML element and a camelCase JSON
 * name, and is left out of JSON when null. The string properties keep raw text in a backing field
 * and return it through ToJsonValue(convertToString: true), so both serializers see the converted
 * value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    public class DTO_Zadanka_Hlavicka
    {
        [XmlElement(ElementName = "typzadanky")]
        [JsonProperty("typZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku TypZadanky { get; set; }
        [XmlElement(ElementName = "zadatel")]
        [JsonProperty("zadatel", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_Zadatel Zadatel { get; set; }
        private string _pacient;
        [XmlElement(ElementName = "pacient")]
        [JsonProperty("pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Pacient
        {
            get { return _pacient.ToJsonValue(convertToString: true); }
            set { _pacient = value; }
        }
        private string _adresat;
        [XmlElement(ElementName = "adresat")]
        [JsonProperty("adresat", NullValueHandling = NullValueHandling.Ignore)]
        public string Adresat
        {
            get { return _adresat.ToJsonValue(convertToString: true); }
            set { _adresat = value; }
        }
        /// <summary>
        /// In XML each item becomes an ico child inside one dodatecnyprijemce element. JSON writes
        /// a flat string array, which is omitted when the list is null.
        /// </summary>
        [XmlArray(ElementName = "dodatecnyprijemce")]
        [XmlArrayItem(ElementName = "ico")]
        [JsonProperty("dodatecnyPrijemce", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> DodatecnyPrijemce { get; set; }
        private string _nadrizenaZadankaId;
        [XmlElement(ElementName = "nadrizenazadankaid")]
        [JsonProperty("nadrizenaZadankaId", NullValueHandling = NullValueHandling.Ignore)]
        public string NadrizenaZadankaId
        {
            get { return _nadrizenaZadankaId.ToJsonValue(convertToString: true); }
            set { _nadrizenaZadankaId = value; }
        }
    }
}
