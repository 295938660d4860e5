/*
 * Holds one identifier of a request record as a plain data object that both XmlSerializer and
 * Newtonsoft.Json read, with its own element or property name for each member. Each string member
 * keeps the raw value in a private field and returns it through ToJsonValue. Type nests a
 * DTO_Zadanka_CodeableConcept instead of a string. Any member that is null is left out of the JSON
 * output.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Identifikátor.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Identifikator
    {
        /// <summary>
        /// Keeps the value exactly as it was assigned. Only the getter passes it through
        /// ToJsonValue, so both serializers see the converted form.
        /// </summary>
        private string _use;
        /// <summary>
        /// Použití_Přídavné jméno_povinné.
        /// </summary>
        [XmlElement(ElementName = "use")]
        [JsonProperty(PropertyName = "use", NullValueHandling = NullValueHandling.Ignore)]
        public string Use { get => _use.ToJsonValue(); set => _use = value; }

        /// <summary>
        /// Typ.
        /// </summary>
        [XmlElement(ElementName = "type")]
        [JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Type { get; set; }

        /// <summary>
        /// Same pattern as _use: the getter converts, the setter stores the value unchanged.
        /// </summary>
        private string _system;
        /// <summary>
        /// Systém.
        /// </summary>
        [XmlElement(ElementName = "system")]
        [JsonProperty(PropertyName = "system", NullValueHandling = NullValueHandling.Ignore)]
        public string System { get => _system.ToJsonValue(); set => _system = value; }

        /// <summary>
        /// Backs Value, which goes out as "value" in both XML and JSON.
        /// </summary>
        private string _value;
        /// <summary>
        /// Hodnota.
        /// </summary>
        [XmlElement(ElementName = "value")]
        [JsonProperty(PropertyName = "value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get => _value.ToJsonValue(); set => _value = value; }
    }
}
