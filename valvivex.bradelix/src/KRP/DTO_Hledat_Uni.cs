/*
 * Extends DTO_Osoba with a boolean search flag, an address and a list of DTO_Doklady. The flag is
 * a plain bool in JSON but passes through HledatPredchoziPrijmeniAsString in XML, where it is
 * written in lowercase. The reverse conversion is left to Helper.ToBool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Hledat_Uni : DTO_Osoba
    {
        /// <summary>
        /// Defaults to false and has no NullValueHandling setting, since a bool is never null.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "hledatPredchoziPrijmeni")]
        public bool HledatPredchoziPrijmeni { get; set; } = false;
        /// <summary>
        /// konverze pro XML serializaci
        /// </summary>
        [XmlElement(ElementName = "hledatpredchoziprijmeni")]
        [JsonIgnore]
        public string HledatPredchoziPrijmeniAsString
        {
            get => HledatPredchoziPrijmeni.ToString().ToLower();
            set => HledatPredchoziPrijmeni = Helper.ToBool(value);
        }

        /// <summary>
        /// The same object is named adresa in XML but adresaTrvalehoBydliste in JSON.
        /// </summary>
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresaTrvalehoBydliste", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Adresa Adresa { get; set; }

        /// <summary>
        /// XmlElement on a list writes each entry as its own repeated doklady element, with no
        /// wrapping element around them.
        /// </summary>
        [XmlElement(ElementName = "doklady")]
        [JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Doklady> Doklady { get; set; }
    }//class
}// namespace
