/*
 * Wraps a single coded value; when it is null, Ignore drops the "kod" key from JSON and
 * XmlSerializer omits the element.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_DalsiRelevantniUdaje
    {
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Kod { get; set; }
    }
}
