/*
 * Groups a request's diagnoses: one main diagnosis plus lists of secondary diagnoses and reasons,
 * each a DTO_Zadanka_CodeableConcept. DTO_Zadanka_Ft and DTO_Zadanka_K both carry it as
 * DuvodZadanky.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_Diagnoza
    {
        [XmlElement(ElementName = "hlavnidiagnoza")]
        [JsonProperty(PropertyName = "hlavniDiagnoza", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_CodeableConcept HlavniDiagnoza { get; set; }

        /// <summary>
        /// The list has singular names: XML repeats a vedlejsidiagnoza element per item, while JSON
        /// writes one vedlejsiDiagnoza array.
        /// </summary>
        [XmlElement(ElementName = "vedlejsidiagnoza")]
        [JsonProperty(PropertyName = "vedlejsiDiagnoza", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> VedlejsiDiagnozaList { get; set; }

        [XmlElement(ElementName = "duvod")]
        [JsonProperty(PropertyName = "duvod", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> DuvodList { get; set; }
    }
}
