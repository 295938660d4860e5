/*
 * One requested item of a DTO_Zadanka_Ft request: a coded service, a free-text note and an
 * optional count. The count is typed for JSON and mirrored as a string for XML.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_VykonFt
    {
        [XmlElement(ElementName = "vykon")]
        [JsonProperty(PropertyName = "vykon", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Vykon { get; set; }

        private string _poznamka;
        [XmlElement(ElementName = "poznamka")]
        [JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
        public string Poznamka
        {
            get { return this._poznamka.ToJsonValue(true); }
            set { this._poznamka = value; }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "pocet", NullValueHandling = NullValueHandling.Ignore)]
        public int? Pocet { get; set; }
        [XmlElement(ElementName = "pocet")]
        [JsonIgnore]
        public string PocetAsString
        {
            // A missing count gives null here, so XmlSerializer omits pocet entirely.
            // DTO_Zadanka_Ft's string mirrors, by contrast, emit an empty element.
            get { return this.Pocet?.ToString(); }
            // Text from XML is converted by ToInt and stored in Pocet, which JSON then writes as a
            // number or omits.
            set { this.Pocet = value.ToInt(); }
        }
    }
}
