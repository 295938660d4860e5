/*
 * Fields shared by DTO_Zasilka and DTO_Dokument, each mapped to the same lowercase name in XML and
 * JSON. Null strings and codebook values are left out of JSON, while Dostupnost, a plain bool,
 * always appears. Derived classes inherit these mappings unchanged, so renaming an element or key
 * here changes both the consignment and its documents.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using required = System.ComponentModel.DataAnnotations.RequiredAttribute;
using valvivex.lib;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.DU
{
    #region shared

    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ZasilkaCommon
    {
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev { get; set; }


        [XmlElement(ElementName = "popis")]
        [JsonProperty(PropertyName = "popis", NullValueHandling = NullValueHandling.Ignore)]
        public string Popis { get; set; }

        [XmlElement(ElementName = "klasifikace")]
        [JsonProperty(PropertyName = "klasifikace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Klasifikace { get; set; }

        [XmlElement(ElementName = "autor")]
        [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor { get; set; }

        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public string Poskytovatel { get; set; }

        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Pacient { get; set; }


        /// <summary>
        /// A non-nullable bool with Include: JSON always carries "dostupnost", and a missing XML
        /// element leaves it false.
        /// </summary>
        [XmlElement(ElementName = "dostupnost")]
        [JsonProperty(PropertyName = "dostupnost", NullValueHandling = NullValueHandling.Include)]
        public bool Dostupnost { get; set; }
    }
    #endregion
}
