/*
 * Describes an implant as a serializable data object. Device type and location are nested
 * DTO_Zadanka_CodeableConcept objects, and manufacturer and model are strings. Each string is
 * stored raw in a private field and returned through ToJsonValue. JSON names are camelCase, XML
 * element names are all lowercase, and null members are left out of JSON.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Implantát.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Implantat
    {
        /// <summary>
        /// Typ zařízení.
        /// </summary>
        [XmlElement(ElementName = "typzarizeni")]
        [JsonProperty(PropertyName = "typZarizeni", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept TypZarizeni { get; set; }

        /// <summary>
        /// Lokace.
        /// </summary>
        [XmlElement(ElementName = "lokace")]
        [JsonProperty(PropertyName = "lokace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Lokace { get; set; }

        /// <summary>
        /// Raw manufacturer text as assigned. Reading Vyrobce passes it through ToJsonValue, so
        /// changing this field changes what both serializers write.
        /// </summary>
        private string _vyrobce;
        /// <summary>
        /// Výrobce.
        /// </summary>
        [XmlElement(ElementName = "vyrobce")]
        [JsonProperty(PropertyName = "vyrobce", NullValueHandling = NullValueHandling.Ignore)]
        public string Vyrobce { get => _vyrobce.ToJsonValue(); set => _vyrobce = value; }

        /// <summary>
        /// Raw model text, handled the same way as _vyrobce.
        /// </summary>
        private string _model;
        /// <summary>
        /// Model.
        /// </summary>
        [XmlElement(ElementName = "model")]
        [JsonProperty(PropertyName = "model", NullValueHandling = NullValueHandling.Ignore)]
        public string Model { get => _model.ToJsonValue(); set => _model = value; }
    }
}
