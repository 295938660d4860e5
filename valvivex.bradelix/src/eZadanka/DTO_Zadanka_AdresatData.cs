/*
 * Holds an optional health-worker, patient and provider part in one object that serializes to both
 * XML and JSON. Each part is omitted from JSON when null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_AdresatData
    {
        /// <summary>
        /// The health-worker part reuses DTO_Zadanka_AutorData, so any field added to that type
        /// also appears here in both formats.
        /// </summary>
        [XmlElement(ElementName = "zdravotnickypracovnik")]
        [JsonProperty(PropertyName = "zdravotnickyPracovnik", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_AutorData ZdravotnickyPracovnik { get; set; }

        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_PacientData Pacient { get; set; }

        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_PoskytovatelData Poskytovatel { get; set; }
    }
}
