/*
 * Paging settings and the full consignment model. DTO_Zasilka adds codebook values for type,
 * specialty, addressee type and event, plus health worker and addressee strings, to the shared
 * fields, and holds its documents as a list of DTO_Dokument. Ispzs falls back to the server's AIS
 * type from ComStarterCore when nothing was assigned, so serializing either format writes that
 * value even for a consignment that never set it.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;
using required = System.ComponentModel.DataAnnotations.RequiredAttribute;
using valvivex.lib;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.DU
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Strankovani
    {
        /// <summary>
        /// A plain int with Include, so JSON always has "page", 0 when not set; Size is nullable
        /// and left out when null.
        /// </summary>
        [XmlElement(ElementName = "page")]
        [JsonProperty(PropertyName = "page", NullValueHandling = NullValueHandling.Include)]
        public int Page { get; set; }

        [XmlElement(ElementName = "size")]
        [JsonProperty(PropertyName = "size", NullValueHandling = NullValueHandling.Ignore)]
        public int? Size { get; set; }
    }




    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Zasilka : DTO_ZasilkaCommon
    {
        /// <summary>
        /// Null here means the value is unset and the getter substitutes the server value.
        /// </summary>
        private string _ispzs;

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Typ { get; set; }

        [XmlElement(ElementName = "odbornost")]
        [JsonProperty(PropertyName = "odbornost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Odbornost { get; set; }

        [XmlElement(ElementName = "zdravotnickypracovnik")]
        [JsonProperty(PropertyName = "zdravotnickyPracovnik", NullValueHandling = NullValueHandling.Ignore)]
        public string ZdravotnickyPracovnik { get; set; }

        [XmlElement(ElementName = "ispzs")]
        [JsonProperty(PropertyName = "ispzs", NullValueHandling = NullValueHandling.Ignore)]
        public string Ispzs
        {
            get
            {
                // Only null triggers the fallback, so an explicit empty string is kept; e.g. with
                // no "ispzs" element, AisType is returned, and after setting "X", "X" is returned.
                return _ispzs != null ? _ispzs : ComStarterCore.ServerCoreService.AisType;
            } 
            set
            {
                _ispzs = value;
            }
        }

        [XmlElement(ElementName = "adresat")]
        [JsonProperty(PropertyName = "adresat", NullValueHandling = NullValueHandling.Ignore)]
        public string Adresat { get; set; }

        [XmlElement(ElementName = "adresattyp")]
        [JsonProperty(PropertyName = "adresatTyp", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue AdresatTyp { get; set; }

        [XmlElement(ElementName = "udalost")]
        [JsonProperty(PropertyName = "udalost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Udalost { get; set; }

        /// <summary>
        /// Without a wrapper element each document is a sibling "dokument" element in XML; JSON
        /// gets a "dokument" array, or no key when the list is null.
        /// </summary>
        [XmlElement(ElementName = "dokument")]  
        [JsonProperty(PropertyName = "dokument", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Dokument> Dokumenty { get; set; }
    }
}
