/*
 * Describes one item of DTO_Zadanka's DodatecniPrijemceList: a field-backed string read through
 * ToJsonValue(true), a code-list entry and a nested data object. Adresat and AdresatTyp use
 * Include, so JSON carries an explicit null when they are unset, while AdresatData is left out of
 * JSON when null.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_DodatecnyPrijemce
    {
        [XmlElement(ElementName = "adresat")]
        [JsonProperty(PropertyName = "adresat", NullValueHandling = NullValueHandling.Include)]
        public string Adresat
        {
            get { return _adresat.ToJsonValue(true); }
            set { _adresat = value; }
        }
        private string _adresat;
        [XmlElement(ElementName = "adresattyp")]
        [JsonProperty(PropertyName = "adresatTyp", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku AdresatTyp { get; set; }
        [XmlElement(ElementName = "adresatdata")]
        [JsonProperty(PropertyName = "adresatData", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Zadanka_AdresatData AdresatData { get; set; }
    }
}
