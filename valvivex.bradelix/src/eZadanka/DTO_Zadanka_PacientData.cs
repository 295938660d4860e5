/*
 * Patient data sent with a request. It serializes to XML with lowercase element names and to JSON
 * with camelCase names, and it leaves out null members in JSON. String members store raw values in
 * private fields and return them through ToJsonValue. The birth date has two properties:
 * DatumNarozeni, a nullable DateTime that only JSON writes through DateConverter, and
 * DatumNarozeniString, its text form that only XML uses. Setting DatumNarozeniString parses the
 * text with TryToDateTime into DatumNarozeni, so the two always share one stored value.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Data pacienta.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_PacientData
    {
        /// <summary>
        /// Raw patient identifier. The Rid getter returns it through ToJsonValue.
        /// </summary>
        private string _rid;
        /// <summary>
        /// Rodný identifikační kód pacienta.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string Rid { get => _rid.ToJsonValue(); set => _rid = value; }

        /// <summary>
        /// First name stored as assigned and converted only when read.
        /// </summary>
        private string _jmeno;
        /// <summary>
        /// Jméno pacienta.
        /// </summary>
        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get => _jmeno.ToJsonValue(); set => _jmeno = value; }

        /// <summary>
        /// Surname stored as assigned and converted only when read.
        /// </summary>
        private string _prijmeni;
        /// <summary>
        /// Příjmení pacienta.
        /// </summary>
        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get => _prijmeni.ToJsonValue(); set => _prijmeni = value; }

        /// <summary>
        /// Datum narození pacienta, formát YYYY-MM-DD dle ISO 8601.
        /// </summary>
        [XmlElement(ElementName = "datumnarozeni")]
        [JsonIgnore]
        public string DatumNarozeniString { get => DatumNarozeni?.ToString("yyyy-MM-dd"); set => DatumNarozeni = value.TryToDateTime(); }
        /// <summary>
        /// JSON-only view of the birth date. DatumNarozeniString formats it as yyyy-MM-dd for XML
        /// and returns null when no date is set. When XML is read, the parsed text lands here.
        /// Removing either attribute set would make both serializers write the date.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DatumNarozeni { get; set; }

        /// <summary>
        /// Raw RUIAN ID, returned through ToJsonValue.
        /// </summary>
        private string _ruianId;
        /// <summary>
        /// RUIAN ID.
        /// </summary>
        [XmlElement(ElementName = "ruianid")]
        [JsonProperty(PropertyName = "ruianId", NullValueHandling = NullValueHandling.Ignore)]
        public string RuianId { get => _ruianId.ToJsonValue(); set => _ruianId = value; }

        /// <summary>
        /// The XML element is named "celaadresa", while the JSON property is "adresaCela".
        /// </summary>
        private string _adresaCela;
        /// <summary>
        /// adresa cela.
        /// </summary>
        [XmlElement(ElementName = "celaadresa")]
        [JsonProperty(PropertyName = "adresaCela", NullValueHandling = NullValueHandling.Ignore)]
        public string AdresaCela { get => _adresaCela.ToJsonValue(); set => _adresaCela = value; }

        /// <summary>
        /// Raw insurance company code, returned through ToJsonValue.
        /// </summary>
        private string _zdravotniPojistovnaKod;
        /// <summary>
        /// Kód zdravotní pojišťovny.
        /// </summary>
        [XmlElement(ElementName = "zdravotnipojistovnakod")]
        [JsonProperty(PropertyName = "zdravotniPojistovnaKod", NullValueHandling = NullValueHandling.Ignore)]
        public string ZdravotniPojistovnaKod { get => _zdravotniPojistovnaKod.ToJsonValue(); set => _zdravotniPojistovnaKod = value; }

        /// <summary>
        /// Raw insurance company name, returned through ToJsonValue.
        /// </summary>
        private string _zdravotniPojistovnaNazev;
        /// <summary>
        /// Název zdravotní pojišťovny.
        /// </summary>
        [XmlElement(ElementName = "zdravotnipojistovnanazev")]
        [JsonProperty(PropertyName = "zdravotniPojistovnaNazev", NullValueHandling = NullValueHandling.Ignore)]
        public string ZdravotniPojistovnaNazev { get => _zdravotniPojistovnaNazev.ToJsonValue(); set => _zdravotniPojistovnaNazev = value; }

        /// <summary>
        /// Raw contact email as assigned.
        /// </summary>
        private string _kontaktniEmail;
        /// <summary>
        /// Kontaktní email.
        /// </summary>
        [XmlElement(ElementName = "kontaktniemail")]
        [JsonProperty(PropertyName = "kontaktniEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniEmail { get => _kontaktniEmail.ToJsonValue(); set => _kontaktniEmail = value; }

        /// <summary>
        /// Raw preferred language as assigned.
        /// </summary>
        private string _preferovanyJazyk;
        /// <summary>
        /// Preferovaný jazyk.
        /// </summary>
        [XmlElement(ElementName = "preferovanyjazyk")]
        [JsonProperty(PropertyName = "preferovanyJazyk", NullValueHandling = NullValueHandling.Ignore)]
        public string PreferovanyJazyk { get => _preferovanyJazyk.ToJsonValue(); set => _preferovanyJazyk = value; }

        /// <summary>
        /// Raw insured person number. Like the other strings, it is left out of JSON when the
        /// getter returns null.
        /// </summary>
        private string _cisloPojistence;
        /// <summary>
        /// Číslo pojištěnce.
        /// </summary>
        [XmlElement(ElementName = "cislopojistence")]
        [JsonProperty(PropertyName = "cisloPojistence", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloPojistence { get => _cisloPojistence.ToJsonValue(); set => _cisloPojistence = value; }
    }
}
