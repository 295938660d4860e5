/*
 * Describes one referral shipment and extends DTO_Common_Zasilka with identity, state, dates,
 * author, provider, patient and addressee data. String identifiers keep a private backing field
 * and return the stored value through ToJsonValue on every read, so both serializers see that
 * result rather than the raw text. Each date has a nullable DateTime used only for JSON and a
 * string twin used only for XML. The two formats therefore carry the same value in different
 * shapes.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [System.Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_Zasilka : DTO_Common_Zasilka
    {
        /// <summary>
        /// The backing fields hold setter input unchanged; only the getters apply ToJsonValue.
        /// </summary>
        private string _id;
        private string _verze;
        private string _ispzs;
        private string _adresat;
        private string _rodic;
        private string _zdravotnickyPracovnik;

        [Newtonsoft.Json.JsonProperty(PropertyName = "id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "id")]
        public string Id { get { return _id.ToJsonValue(); } set { _id = value; } }

        /// <summary>
        /// The JSON name verzeRadku matches the ETagTargetElement string of the services in this
        /// namespace, but the XML element is named verze. Code that looks for the version must use
        /// the name of the format it reads.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "verzeRadku", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "verze")]
        public string Verze { get { return _verze.ToJsonValue(); } set { _verze = value; } }

        [Newtonsoft.Json.JsonProperty(PropertyName = "stav", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "stav")]
        public DTO_Common_PolozkaCiselniku Stav { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "typ", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "typ")]
        public DTO_Common_PolozkaCiselniku Typ { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "odbornost", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "odbornost")]
        public DTO_Common_PolozkaCiselniku Odbornost { get; set; }

        /// <summary>
        /// Excluded from XML, where DatumOdString stands in for it. In JSON it is written through
        /// DateTimeConverter and dropped when null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "datumOd", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlIgnore()]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; }

        /// <summary>
        /// XML-only view of DatumOd. Reading gives the date as yyyy-MM-dd, so any time of day is
        /// lost on an XML round trip; null gives null, which XmlSerializer leaves out. Writing
        /// passes the text to TryToDateTime and stores whatever it returns in DatumOd.
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "datumod")]
        public string DatumOdString
        { get => DatumOd?.ToString("yyyy-MM-dd"); set => DatumOd = value.TryToDateTime(); }

        [Newtonsoft.Json.JsonProperty(PropertyName = "datumDo", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlIgnore()]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumDo { get; set; }

        /// <summary>
        /// Same pattern as DatumOdString, with the same date-only yyyy-MM-dd format, so a time on
        /// DatumDo does not reach XML.
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "datumdo")]
        public string DatumDoString
        { get => DatumDo?.ToString("yyyy-MM-dd"); set => DatumDo = value.TryToDateTime(); }

        [Newtonsoft.Json.JsonProperty(PropertyName = "datumVytvoreni", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlIgnore()]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumVytvoreni { get; set; }

        /// <summary>
        /// Unlike the other two date strings, this uses the round-trip format o, which keeps time
        /// of day, fractions of a second and the DateTimeKind or offset marker. A creation
        /// timestamp therefore survives the XML form unchanged.
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "datumvytvoreni")]
        public string DatumVytvoreniString
        { get => DatumVytvoreni?.ToString("o"); set => DatumVytvoreni = value.TryToDateTime(); }

        [Newtonsoft.Json.JsonProperty(PropertyName = "autorData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "autordata")]
        public DTO_Zadanka_AutorData AutorData { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "poskytovatelData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "poskytovateldata")]
        public DTO_Zadanka_PoskytovatelData PoskytovatelData { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "pacientaData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "pacientadata")]
        public DTO_Zadanka_PacientData PacientaData { get; set; }

        /// <summary>
        /// Like Id and the other string fields, the getter returns _ispzs through ToJsonValue while
        /// the setter stores the input as given.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "ispzs", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "ispzs")]
        public string Ispzs { get => _ispzs.ToJsonValue(); set => _ispzs = value; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "adresat", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "adresat")]
        public string Adresat { get => _adresat.ToJsonValue(); set => _adresat = value; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "adresatData", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "adresatdata")]
        public DTO_Zadanka_AdresatData AdresatData { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "adresatTyp", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "adresattyp")]
        public DTO_Common_PolozkaCiselniku AdresatTyp { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "rodic", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "rodic")]
        public string Rodic { get => _rodic.ToJsonValue(); set => _rodic = value; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "udalost", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "udalost")]
        public DTO_Common_PolozkaCiselniku Udalost { get; set; }

        /// <summary>
        /// A list of documents, written as repeated dokument elements in XML and as an array in
        /// JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "dokument", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "dokument")]
        public List<DTO_Common_Dokument> DokumentList { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "zdravotnickyPracovnik", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [XmlElement(ElementName = "zdravotnickypracovnik")]
        public string ZdravotnickyPracovnik { get => _zdravotnickyPracovnik.ToJsonValue(); set => _zdravotnickyPracovnik = value; }
    }
}
