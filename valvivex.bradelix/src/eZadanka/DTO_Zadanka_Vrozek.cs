/*
 * A sample record with an ID, row version, material from a codebook, collection time, handling
 * instructions, sample code and who collected it. Two values each have a typed property for JSON
 * and a string twin for XML. DatumOdberu goes out through DateTimeConverter and as "o" text.
 * VzorekOdebralTyp is a nullable long, set from text with ToInt. In the string twin, a null type
 * reads back as an empty string, because Nullable ToString returns "" when there is no value.
 * Strings are stored raw and returned through ToJsonValue.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Vrozek.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_Vrozek
    {
        /// <summary>
        /// Id has no NullValueHandling, so Newtonsoft's default applies. A null result is written
        /// to JSON as "id": null, not left out.
        /// </summary>
        private string _id;
        /// <summary>
        /// Id.
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public string Id { get => _id.ToJsonValue(); set => _id = value; }

        /// <summary>
        /// The JSON name is "verzeRadku", while XML uses "verze". Like Id, it is written even when
        /// null.
        /// </summary>
        private string _verze;
        /// <summary>
        /// Verze.
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonProperty(PropertyName = "verzeRadku")]
        public string Verze { get => _verze.ToJsonValue(); set => _verze = value; }

        /// <summary>
        ///    Materiál vzorku_Číselník_povinné.
        /// </summary>
        [XmlElement(ElementName = "materialvzorku")]
        [JsonProperty(PropertyName = "materialVzorku", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku MaterialVzorku { get; set; }

        /// <summary>
        ///    Datum a čas odběru_Datum a čas_povinné.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumCasOdberu", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOdberu { get; set; }
        /// <summary>
        ///    Datum a čas odběru_Datum a čas_povinné.
        /// </summary>
        [XmlElement(ElementName = "datumcasodberu")]
        [JsonIgnore]
        public string DatumOdberuString { get => DatumOdberu?.ToString("o"); set => DatumOdberu = value.TryToDateTime(); }

        /// <summary>
        /// Pokyny zacházení.
        /// </summary>
        private String _pokynyZachazeni;
        /// <summary>
        /// The attributes sit on the property. A null result is left out of JSON.
        /// </summary>
        [XmlElement(ElementName = "pokynyzachazeni")]
        [JsonProperty(PropertyName = "pokynyZachazeni", NullValueHandling = NullValueHandling.Ignore)]
        public String PokynyZachazeni { get => _pokynyZachazeni.ToJsonValue(); set => _pokynyZachazeni = value; }

        /// <summary>
        /// Kód vzorku.
        /// </summary>
        private String _kodVzorku;
        /// <summary>
        /// Raw sample code, returned through ToJsonValue.
        /// </summary>
        [XmlElement(ElementName = "kodvzorku")]
        [JsonProperty(PropertyName = "kodVzorku", NullValueHandling = NullValueHandling.Ignore)]
        public String KodVzorku { get => _kodVzorku.ToJsonValue(); set => _kodVzorku = value; }

        /// <summary>
        /// Id vzorek odebral.
        /// </summary>
        private String _vzorekOdebralId;
        /// <summary>
        /// Raw ID of whoever collected the sample. Its type is kept separately, in
        /// VzorekOdebralTyp.
        /// </summary>
        [XmlElement(ElementName = "vzorekodebralid")]
        [JsonProperty(PropertyName = "vzorekOdebralId", NullValueHandling = NullValueHandling.Ignore)]
        public String VzorekOdebralId { get => _vzorekOdebralId.ToJsonValue(); set => _vzorekOdebralId = value; }

        /// <summary>
        ///    Typ vzorek odebral_Kód_povinné.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vzorekOdebralTyp", NullValueHandling = NullValueHandling.Ignore)]
        public long? VzorekOdebralTyp { get; set; }
        /// <summary>
        ///    Typ vzorek odebral_Kód_povinné.
        /// </summary>
        [XmlElement(ElementName = "vzorekodebraltyp")]
        [JsonIgnore]
        public string VzorekOdebralTypString { get => VzorekOdebralTyp.ToString(); set => VzorekOdebralTyp = value.ToInt(); }
    }
}
