/*
 * One requested examination inside a request. The members that identify the examination use
 * NullValueHandling.Include: code, name, measurement method list, body part and laterality. JSON
 * therefore always writes their keys, with null when no value is set. Note, urgency and patient
 * information use Ignore and are left out when null. Most strings go through ToJsonValue, but
 * Poznamka is a plain auto-property and is written as assigned.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Požadovaná vyšetření.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_PozadovanaVysetreni
    {
        /// <summary>
        /// Kód vyšetření.
        /// </summary>
        [XmlElement(ElementName = "kodvysetreni")]
        [JsonProperty(PropertyName = "kodVysetreni", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_CodeableConcept Kod { get; set; }

        /// <summary>
        /// Because of Include, "nazevVysetreni" appears in JSON whenever ToJsonValue returns null.
        /// It is written as null, not left out.
        /// </summary>
        private string _nazevVysetreni;
        /// <summary>
        /// Název vyšetření.
        /// </summary>
        [XmlElement(ElementName = "nazevvysetreni")]
        [JsonProperty(PropertyName = "nazevVysetreni", NullValueHandling = NullValueHandling.Include)]
        public string NazevVysetreni { get => _nazevVysetreni.ToJsonValue(); set => _nazevVysetreni = value; }

        /// <summary>
        /// Metoda měření.
        /// </summary>
        [XmlElement(ElementName = "metodamereni")]
        [JsonProperty(PropertyName = "metodaMereni", NullValueHandling = NullValueHandling.Include)]
        public List<DTO_Zadanka_CodeableConcept> MetodaMereniList { get; set; }

        /// <summary>
        /// Část těla.
        /// </summary>
        [XmlElement(ElementName = "castttela")]
        [JsonProperty(PropertyName = "castTela", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_CodeableConcept CastTela { get; set; }

        /// <summary>
        /// Lateralita
        /// </summary>
        [XmlElement(ElementName = "lateralita")]
        [JsonProperty(PropertyName = "lateralita", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_CodeableConcept Lateralita { get; set; }

        /// <summary>
        /// Poznámka.
        /// </summary>
        [XmlElement(ElementName = "poznamka")]
        [JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
        public string Poznamka { get; set; }

        /// <summary>
        /// Urgentnost.
        /// </summary>
        [XmlElement(ElementName = "urgentnost")]
        [JsonProperty(PropertyName = "urgentnost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Urgentnost { get; set; }

        /// <summary>
        /// Raw patient information, returned through ToJsonValue. Unlike the identifying members,
        /// it is left out of JSON when null.
        /// </summary>
        private string _informaceProPacienta;
        /// <summary>
        /// Informace pro pacienta.
        /// </summary>
        [XmlElement(ElementName = "informacepropacienta")]
        [JsonProperty(PropertyName = "informaceProPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string InformaceProPacienta { get => _informaceProPacienta.ToJsonValue(); set => _informaceProPacienta = value; }
    }
}
