/*
 * Holds two DTO_Slouceni_Pacient objects, CilovyPacient and SlucovanyPacient, and shows them
 * differently in each format. XML serializes the two nested objects as the elements cilovypacient
 * and slucovanypacient. JSON ignores them and instead uses six flat string properties that forward
 * to their fields. A value set through JSON therefore appears in XML output, and the reverse also
 * holds.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Slouceni_Zadost
    {
        #region Vlastnosti
        /// <summary>
        /// Each of these forwarding properties reads and writes CilovyPacient directly, so it
        /// depends on that object not being null. Assigning null to CilovyPacient makes these
        /// accessors throw NullReferenceException.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ridCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string RidCilovehoPacienta
        {
            get => CilovyPacient.RID;
            set => CilovyPacient.RID = value;
        }
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaIdCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaIdCilovehoPacienta
        {
            get => CilovyPacient.UlozkaId;
            set => CilovyPacient.UlozkaId = value;
        }
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRefCilovehoSlucujicihoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRefCilovehoPacienta
        {
            get => CilovyPacient.UlozkaRef;
            set => CilovyPacient.UlozkaRef = value;
        }
        /// <summary>
        /// Same forwarding as above, but into SlucovanyPacient; the long JSON names differ from the
        /// nested XML element names rid, ulozkaid and ulozkaref.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ridSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string RidSlucovanehoPacienta
        {
            get => SlucovanyPacient.RID;
            set => SlucovanyPacient.RID = value;
        }
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaIdSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaIdSlucovanehoPacienta
        {
            get => SlucovanyPacient.UlozkaId;
            set => SlucovanyPacient.UlozkaId = value;
        }
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRefSlucovanehoPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaRefSlucovanehoPacienta
        {
            get => SlucovanyPacient.UlozkaRef;
            set => SlucovanyPacient.UlozkaRef = value;
        }


        /// <summary>
        /// Created on construction so the JSON setters above have an object to write into during
        /// deserialization; XML fills this same instance, so both formats share one copy.
        /// </summary>
        [XmlElement(ElementName = "cilovypacient")]
        [JsonIgnore]
        public DTO_Slouceni_Pacient CilovyPacient { get; set; } = new DTO_Slouceni_Pacient();
        [XmlElement(ElementName = "slucovanypacient")]
        [JsonIgnore]
        public DTO_Slouceni_Pacient SlucovanyPacient { get; set; } = new DTO_Slouceni_Pacient();

        #endregion
    }//class
}// namespace
