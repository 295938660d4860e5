using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Urgentní model.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_UrgentniModel
    {
        /// <summary>
        /// Alergie a intolerance.
        /// </summary>
        [XmlElement(ElementName = "alergieintolerance")]
        [JsonProperty(PropertyName = "alergieIntolerance", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_AlergieIntolerance> AlergieIntoleranceList { get; set; }

        /// <summary>
        /// Varování.
        /// </summary>
        [XmlElement(ElementName = "varovani")]
        [JsonProperty(PropertyName = "varovani", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> VarovaniList { get; set; }
    }
}
