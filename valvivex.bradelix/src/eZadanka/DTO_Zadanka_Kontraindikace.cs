using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Kontraindikace.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Kontraindikace
    {
        /// <summary>
        /// Léčebná kontraindikace.
        /// </summary>
        [XmlElement(ElementName = "medikace")]
        [JsonProperty(PropertyName = "medikace", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> MedikaceList { get; set; }
    }
}
