/*
 * Adds to DTO_Zadanka_Poukaz the fields of an Ft request. These are free-text strings routed
 * through ToJsonValue, coded body parts, diagnoses, DTO_Zadanka_VykonFt items and a care kind. A
 * date and a yes/no flag are typed for JSON and mirrored by string properties for XML. Each pair
 * reads and writes one stored value, so setting either side changes the other. The type is marked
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
    public class DTO_Zadanka_Ft : DTO_Zadanka_Poukaz
    {
        private string _stavPacienta;
        [XmlElement(ElementName = "stavpacienta")]
        [JsonProperty(PropertyName = "stavPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string StavPacienta
        {
            // Like every string property here, the raw value is kept and returned through
            // ToJsonValue(true) on each read.
            get { return this._stavPacienta.ToJsonValue(true); }
            set { this._stavPacienta = value; }
        }

        private string _cil;
        [XmlElement(ElementName = "cil")]
        [JsonProperty(PropertyName = "cil", NullValueHandling = NullValueHandling.Ignore)]
        public string Cil
        {
            get { return this._cil.ToJsonValue(true); }
            set { this._cil = value; }
        }

        /// <summary>
        /// JSON formatting of this date is handed to DateConverter, unlike
        /// DTO_Zadanka_BiometrickyUdaj.Datum, which uses Newtonsoft's default. XML reads and writes
        /// it through the string mirror below.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPlanovaneKontroly", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumPlanovaneKontroly { get; set; }
        [XmlElement(ElementName = "datumplanovanekontroly")]
        [JsonIgnore]
        public string DatumPlanovaneKontrolyAsString
        {
            // Nullable ToString returns an empty string when no date is set, so XML gets an empty
            // element rather than none. A set date is written in the current culture's default
            // date-and-time form, not the fixed year-month-day pattern of
            // DTO_Zadanka_BiometrickyUdaj.
            get { return this.DatumPlanovaneKontroly.ToString(); }
            // Reading XML fills the typed property through TryToDateTime, so the parsed value is
            // what JSON later emits via DateConverter.
            set { this.DatumPlanovaneKontroly = value.TryToDateTime(); }
        }

        /// <summary>
        /// Body parts are coded concepts, so each item can carry several codings plus a text.
        /// </summary>
        [XmlElement(ElementName = "casttela")]
        [JsonProperty(PropertyName = "castTela", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_CodeableConcept> CastTelaList { get; set; }

        private string _adresa;
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresa", NullValueHandling = NullValueHandling.Ignore)]
        public string Adresa
        {
            get { return this._adresa.ToJsonValue(true); }
            set { this._adresa = value; }
        }

        [XmlElement(ElementName = "duvodzadanky")]
        [JsonProperty(PropertyName = "duvodZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_Diagnoza DuvodZadanky { get; set; }

        /// <summary>
        /// Items are DTO_Zadanka_VykonFt. DTO_Zadanka_K uses plain coded concepts under the same
        /// pozadovanavysetreni/pozadovanaVysetreni names.
        /// </summary>
        [XmlElement(ElementName = "pozadovanavysetreni")]
        [JsonProperty(PropertyName = "pozadovanaVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_VykonFt> PozadovanaVysetreniList { get; set; }

        [XmlElement(ElementName = "druhpece")]
        [JsonProperty(PropertyName = "druhPece", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku DruhPece { get; set; }

        private string _doplnujiciInformace;
        [XmlElement(ElementName = "doplnujiciinformace")]
        [JsonProperty(PropertyName = "doplnujiciInformace", NullValueHandling = NullValueHandling.Ignore)]
        public string DoplnujiciInformace
        {
            get { return this._doplnujiciInformace.ToJsonValue(true); }
            set { this._doplnujiciInformace = value; }
        }

        /// <summary>
        /// Same split as the planned-check date: JSON sees this typed flag, and XML sees only the
        /// string mirror.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vylouceniUpravyIndikace", NullValueHandling = NullValueHandling.Ignore)]
        public Boolean? VylouceniUpravyIndikace { get; set; }
        [XmlElement(ElementName = "vylouceniupravyindikace")]
        [JsonIgnore]
        public string VylouceniUpravyIndikaceAsString
        {
            // Yields True or False, or an empty string when unset, so XML always gets a
            // vylouceniupravyindikace element.
            get { return this.VylouceniUpravyIndikace.ToString(); }
            // Conversion rests on ToBool, and JSON then writes the resulting flag or omits it when
            // null.
            set { this.VylouceniUpravyIndikace = value.ToBool(); }
        }
    }
}
