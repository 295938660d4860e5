/*
 * Holds an identifier list and a coded value. In XML, each list item is written as a repeated
 * "identifikator" element with no wrapper, and both JSON keys are dropped when their value is
 * null.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_AlergieIntolerance
    {
        [XmlElement(ElementName = "identifikator")]
        [JsonProperty(PropertyName = "identifikator", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_Identifikator> IdentifikatorList { get; set; }
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept Kod { get; set; }
    }
}
