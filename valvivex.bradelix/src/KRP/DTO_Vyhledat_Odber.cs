/*
 * Describes a subscription search: an id, optional Predmet entries, a flag for searching all
 * subscriptions, a channel type and a subject. The Predmet list is named predmet in XML but
 * predmetId in JSON. XML reads the flag as text through VsechnySubskripceStr. In JSON a null
 * KanalTyp is written as an explicit null, while the other null members are omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Vyhledat_Odber
    {
        /// <summary>
        /// Identifikátor subskripce
        /// </summary>
        [XmlElement(ElementName = "idsubskripce")]
        [JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
        public string IdSubskripce { get; set; }

        /// <summary>
        /// Předměty hledaných subskripcí, pokud se nehledají všechny subskripce
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Notifikace_Zadost_Predmet> Predmet { get; set; }

        /// <summary>
        /// Příznak, že se mají hledat všechny subskripce
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vsechnySubskripce")]
        public bool VsechnySubskripce { get; set; } = true;
        /// <summary>
        /// Named hledatvse in XML but vsechnySubskripce in JSON; since the flag defaults to true,
        /// it stays true unless the input sets it.
        /// </summary>
        [XmlElement(ElementName = "hledatvse")]
        [JsonIgnore]
        public string VsechnySubskripceStr
        {
            // Lowercased so XML carries true or false; reading goes through Helper.ToBool.
            get => VsechnySubskripce.ToString().ToLower();
            set => VsechnySubskripce = Helper.ToBool(value);
        }

        /// <summary>
        /// Typ kanálu pro komunikaci
        /// </summary>
        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
        public string KanalTyp { get; set; }

        /// <summary>
        /// Odkaz na subjekt
        /// </summary>
        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get; set; }

        /// <summary>
        /// Typ subjektu
        /// </summary>
        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get; set; }
    }//class
}// namespace
