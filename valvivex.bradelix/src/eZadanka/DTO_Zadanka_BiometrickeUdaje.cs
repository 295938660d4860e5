/*
 * Pairs two values of the nested type DTO_Zadanka_BiometrickyUdaj. Include writes each one as an
 * explicit JSON null when unset, while XmlSerializer omits a null element.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_BiometrickeUdaje
    {
        [XmlElement(ElementName = "vyska")]
        [JsonProperty(PropertyName = "vyska", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_BiometrickyUdaj Vyska { get; set; }
        [XmlElement(ElementName = "vaha")]
        [JsonProperty(PropertyName = "vaha", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_BiometrickyUdaj Vaha { get; set; }
    }
}
