/*
 * Adds to DTO_Zadanka_Poukaz the fields of a K request: a coded examination type and
 * recommendation, requested examinations as coded concepts, diagnoses and several free-text
 * clinical notes. Unlike DTO_Zadanka_Ft it has no typed/string property pairs, so XML and JSON
 * serialize the same properties. Every string is stored raw and returned through
 * ToJsonValue(true). Every member is dropped from JSON when its value is null. The type is marked
 * Obsolete.
 */
using System;
using System.Collections.Generic;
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
    public class DTO_Zadanka_K : DTO_Zadanka_Poukaz
    {
        /// <summary>
        /// Both code-list items use DTO_Common_PolozkaCiselniku, so their wire shape is whatever
        /// that type defines.
        /// </summary>
        [XmlElement(ElementName = "typvysetreni")]
        [JsonProperty(PropertyName = "typVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku TypVysetreni { get; set; }

        [XmlElement(ElementName = "doporuceni")]
        [JsonProperty(PropertyName = "doporuceni", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Doporuceni { get; set; }

        /// <summary>
        /// The XML and JSON names match DTO_Zadanka_Ft.PozadovanaVysetreniList, but the item type
        /// differs. The same payload therefore deserializes differently depending on which request
        /// type is the target.
        /// </summary>
        [XmlElement(ElementName = "pozadovanavysetreni")]
        [JsonProperty(PropertyName = "pozadovanaVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> PozadovanaVysetreniList { get; set; }

        private string _doporuceniDetail;
        [XmlElement(ElementName = "doporucenidetail")]
        [JsonProperty(PropertyName = "doporuceniDetail", NullValueHandling = NullValueHandling.Ignore)]
        public string DoporuceniDetail
        {
            get { return this._doporuceniDetail.ToJsonValue(true); }
            set { this._doporuceniDetail = value; }
        }

        /// <summary>
        /// Same DTO_Zadanka_Diagnoza structure and wire names as in DTO_Zadanka_Ft.
        /// </summary>
        [XmlElement(ElementName = "duvodzadanky")]
        [JsonProperty(PropertyName = "duvodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_Diagnoza DuvodZadanky { get; set; }

        private string _zavaznaAnamnestickaData;
        [XmlElement(ElementName = "zavaznaanamnestickadata")]
        [JsonProperty(PropertyName = "zavaznaAnamnestickaData", NullValueHandling = NullValueHandling.Ignore)]
        public string ZavaznaAnamnestickaData
        {
            get { return this._zavaznaAnamnestickaData.ToJsonValue(true); }
            set { this._zavaznaAnamnestickaData = value; }
        }

        private string _vysledkyVysetreni;
        [XmlElement(ElementName = "vysledkyvysetreni")]
        [JsonProperty(PropertyName = "vysledkyVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        public string VysledkyVysetreni
        {
            get { return this._vysledkyVysetreni.ToJsonValue(true); }
            set { this._vysledkyVysetreni = value; }
        }

        private string _soucasnaLecba;
        [XmlElement(ElementName = "soucasnalecba")]
        [JsonProperty(PropertyName = "soucasnaLecba", NullValueHandling = NullValueHandling.Ignore)]
        public string SoucasnaLecba
        {
            get { return this._soucasnaLecba.ToJsonValue(true); }
            set { this._soucasnaLecba = value; }
        }

        private string _diagnostickaRozvaha;
        /// <summary>
        /// The property name, the XML name and the JSON name are each set independently. Renaming
        /// the property changes neither wire name. Editing either attribute changes only that
        /// format's name for this field.
        /// </summary>
        [XmlElement(ElementName = "diferancialnediagnostickarozvaha")]
        [JsonProperty(PropertyName = "diferencialneDiagnostickaRozvaha", NullValueHandling = NullValueHandling.Ignore)]
        public string DiagnostickaRozvaha
        {
            get { return this._diagnostickaRozvaha.ToJsonValue(true); }
            set { this._diagnostickaRozvaha = value; }
        }
    }
}
