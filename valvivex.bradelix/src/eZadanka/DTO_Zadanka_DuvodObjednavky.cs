using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Důvod objednavky.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_DuvodObjednavky
    {
        /// <summary>
        /// Přidělený důvod zadanky.
        /// </summary>
        [XmlElement(ElementName = "problem")]
        [JsonProperty(PropertyName = "problem", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Problem { get; set; }

        /// <summary>
        /// Vedlejší přidělený důvod zadanky.
        /// </summary>
        [XmlElement(ElementName = "vedlejsiproblem")]
        [JsonProperty(PropertyName = "vedlejsiProblem", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> VedlejsiProblemList { get; set; }
        /// <summary>
        /// Kód klinické otázky.
        /// </summary>
        [XmlElement(ElementName = "klinickaotazkakod")]
        [JsonProperty(PropertyName = "klinickaOtazkaKod", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> KlinickaOtazkaKodList { get; set; }
        /// <summary>
        /// Text klinické otázky.
        /// </summary>
        [XmlElement(ElementName = "klinickaotazkatext")]
        [JsonProperty(PropertyName = "klinickaOtazkaText", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> KlinickaOtazkaTextList { get; set; }

        /// <summary>
        /// Kód důvodu.
        /// </summary>
        [XmlElement(ElementName = "duvodkod")]
        [JsonProperty(PropertyName = "duvodKod", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> DuvodKodList { get; set; }

        /// <summary>
        /// Text důvodu.
        /// </summary>
        [XmlElement(ElementName = "duvodtext")]
        [JsonProperty(PropertyName = "duvodText", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> DuvodTextList { get; set; }
    }
}
