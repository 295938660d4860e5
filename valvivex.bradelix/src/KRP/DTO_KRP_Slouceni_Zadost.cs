/*
 * Merge request holding two DTO_KRP_Slouceni_Pacient objects, CilovyPacient and SlucovanyPacient.
 * XML nests them as <cilovypacient> and <slucovanypacient>. JSON ignores the nested objects and
 * instead sees six flat string properties that read and write straight through to them. Both
 * patients are created with the instance, so the flat accessors work on a fresh object.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Slouceni_Zadost
    {
        /// <summary>
        /// The flat JSON properties below dereference this object, so assigning null here makes
        /// them throw NullReferenceException.
        /// </summary>
        [XmlElement(ElementName = "cilovypacient")]
        [JsonIgnore]
        public DTO_KRP_Slouceni_Pacient CilovyPacient { get; set; } = new DTO_KRP_Slouceni_Pacient();

        [XmlElement(ElementName = "slucovanypacient")]
        [JsonIgnore]
        public DTO_KRP_Slouceni_Pacient SlucovanyPacient { get; set; } = new DTO_KRP_Slouceni_Pacient();

        /// <summary>
        /// Setting this writes into CilovyPacient.RID, so JSON and XML input fill the same objects.
        /// Reading returns the value through that patient's ToJsonValue getter.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ridCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string RidCilovehoPacienta { get => CilovyPacient.RID; set => CilovyPacient.RID = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ridSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string RidSlucovanehoPacienta { get => SlucovanyPacient.RID; set => SlucovanyPacient.RID = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaIdCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaIdCilovehoPacienta { get => CilovyPacient.UlozkaId; set => CilovyPacient.UlozkaId = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaIdSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaIdSlucovanehoPacienta { get => SlucovanyPacient.UlozkaId; set => SlucovanyPacient.UlozkaId = value; }

        /// <summary>
        /// Each flat property maps to exactly one field of one patient; this one maps to
        /// SlucovanyPacient.UlozkaRef.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRefSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRefSlucovanehoPacienta { get => SlucovanyPacient.UlozkaRef; set => SlucovanyPacient.UlozkaRef = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRefCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRefCilovehoPacienta { get => CilovyPacient.UlozkaRef; set => CilovyPacient.UlozkaRef = value; }
    }
}
