/*
 * Describes one record as a data contract that both XmlSerializer and Newtonsoft.Json can read and
 * write, with separate element names for each format. Plain strings are stored raw in private
 * fields and passed through ToJsonValue(true) on every read, so serializers and callers get the
 * helper's result rather than the stored value. Booleans and dates use paired properties: the
 * typed one is JSON-only, and a string twin is XML-only and converts to and from that same typed
 * property, so setting either one updates both. Nested entries and lists are other DTO types that
 * serialize alongside this one.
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
    /// <summary>
    /// XmlRoot names the root element "data" when this class is serialized directly; Obsolete makes
    /// references from non-obsolete code raise a compiler warning.
    /// </summary>
    [Serializable, ComVisible(false)]
    [XmlRoot("data")]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka
    {
        /// <summary>
        /// The getter returns the field after ToJsonValue(true) and the setter stores the raw
        /// value, so a read after a write may differ from what was written; every field-backed
        /// string in this class follows the same pattern.
        /// </summary>
        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public string Id
        {
            get { return _id.ToJsonValue(true); }
            set { _id = value; }
        }
        private string _id;
        /// <summary>
        /// The XML and JSON names differ beyond case here: the element is "verze" but the JSON key
        /// is "verzeRadku", so renaming one does not carry over to the other.
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonProperty(PropertyName = "verzeRadku")]
        public string Verze
        {
            get { return _verze.ToJsonValue(true); }
            set { _verze = value; }
        }
        private string _verze;
        /// <summary>
        /// Include makes Json.NET write "kod": null when the getter returns null, instead of
        /// leaving the key out.
        /// </summary>
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Include)]
        public string Kod
        {
            get { return _kod.ToJsonValue(true); }
            set { _kod = value; }
        }
        private string _kod;
        /// <summary>
        /// Include also applies to Stav and Urgentnost, so an unset entry appears in JSON as an
        /// explicit null.
        /// </summary>
        [XmlElement(ElementName = "stav")]
        [JsonProperty(PropertyName = "stav", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku Stav { get; set; }
        [XmlElement(ElementName = "urgentnost")]
        [JsonProperty(PropertyName = "urgentnost", NullValueHandling = NullValueHandling.Include)]
        public DTO_Common_PolozkaCiselniku Urgentnost { get; set; }
        /// <summary>
        /// No NullValueHandling is set, so whether a null PacientPojistovna is written depends on
        /// the JsonSerializerSettings in use.
        /// </summary>
        [XmlElement(ElementName = "pacientpojistovna")]
        [JsonProperty(PropertyName = "pacientPojistovna")]
        public DTO_Common_PolozkaCiselniku PacientPojistovna { get; set; }

        /// <summary>
        /// Non-nullable, so JSON carries samoplatce with false as the default; XmlIgnore keeps it
        /// out of XML, where SamoplatceString stands in for it.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "samoplatce")]
        public bool Samoplatce { get; set; }
        /// <summary>
        /// XML reads and writes go through this twin. The getter uses bool.ToString, which gives
        /// "True" or "False", and the setter parses the text with ToBool into Samoplatce, so the
        /// two properties share one value.
        /// </summary>
        [XmlElement(ElementName = "samoplatce")]
        [JsonIgnore]
        public string SamoplatceString
        {
            get { return Samoplatce.ToString(); }
            set { Samoplatce = value.ToBool(); }
        }

        /// <summary>
        /// Nullable, so JSON can carry no value; Include then writes "prilozenVzorek": null.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "prilozenVzorek", NullValueHandling = NullValueHandling.Include)]
        public bool? PrilozenVzorek { get; set; }
        /// <summary>
        /// When PrilozenVzorek is null, the getter returns null and XmlSerializer omits the
        /// element; true is written as "True". The setter stores what ToBool returns, the same call
        /// that feeds the non-nullable Samoplatce, so a present element leaves a value rather than
        /// null.
        /// </summary>
        [XmlElement(ElementName = "prilozenvzorek")]
        [JsonIgnore]
        public string PrilozenVzorekString
        {
            get { return PrilozenVzorek?.ToString(); }
            set { PrilozenVzorek = value.ToBool(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "omezeniMobility", NullValueHandling = NullValueHandling.Include)]
        public bool? OmezeniMobility { get; set; }
        /// <summary>
        /// Same twin pattern as PrilozenVzorekString: an absent element keeps OmezeniMobility null,
        /// and a present one is parsed by ToBool.
        /// </summary>
        [XmlElement(ElementName = "omezenimobility")]
        [JsonIgnore]
        public string OmezeniMobilityString
        {
            get { return OmezeniMobility?.ToString(); }
            set { OmezeniMobility = value.ToBool(); }
        }

        /// <summary>
        /// Ignore drops the key from JSON when the getter returns null, unlike the Include
        /// properties above.
        /// </summary>
        [XmlElement(ElementName = "popisomezenimobility")]
        [JsonProperty(PropertyName = "popisOmezeniMobility", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisOmezeniMobility
        {
            get { return _popisOmezeniMobility.ToJsonValue(true); }
            set { _popisOmezeniMobility = value; }
        }
        private string _popisOmezeniMobility;
        [XmlElement(ElementName = "instrukcepropacienta")]
        [JsonProperty(PropertyName = "instrukceProPacienta", NullValueHandling = NullValueHandling.Ignore)]
        public string InstrukceProPacienta
        {
            get { return _instrukceProPacienta.ToJsonValue(true); }
            set { _instrukceProPacienta = value; }
        }
        private string _instrukceProPacienta;
        [XmlElement(ElementName = "zpusobvyrizeni")]
        [JsonProperty(PropertyName = "zpusobVyrizeni", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku ZpusobVyrizeni { get; set; }
        [XmlElement(ElementName = "zpusobvyrizeniupresneni")]
        [JsonProperty(PropertyName = "zpusobVyrizeniUpresneni", NullValueHandling = NullValueHandling.Ignore)]
        public string ZpusobVyrizeniUpresneni
        {
            get { return _zpusobVyrizeniUpresneni.ToJsonValue(true); }
            set { _zpusobVyrizeniUpresneni = value; }
        }
        private string _zpusobVyrizeniUpresneni;
        [XmlElement(ElementName = "nadrizenazadankaid")]
        [JsonProperty(PropertyName = "nadrizenaZadankaId", NullValueHandling = NullValueHandling.Ignore)]
        public string NadrizenaZadankaId
        {
            get { return _nadrizenaZadankaId.ToJsonValue(true); }
            set { _nadrizenaZadankaId = value; }
        }
        private string _nadrizenaZadankaId;
        [XmlElement(ElementName = "zasilkavysledekid")]
        [JsonProperty(PropertyName = "zasilkaVysledekId", NullValueHandling = NullValueHandling.Ignore)]
        public string ZasilkaVysledekId
        {
            get { return _zasilkaVysledekId.ToJsonValue(true); }
            set { _zasilkaVysledekId = value; }
        }
        private string _zasilkaVysledekId;

        /// <summary>
        /// Each date below has the same pair of properties: the nullable DateTime is JSON-only and
        /// formatted by DateTimeConverter, and the string twin is XML-only, so the two formats can
        /// render the same moment differently.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumStorna", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumStorna { get; set; }
        /// <summary>
        /// The getter uses the round-trip "o" format, yyyy-MM-ddTHH:mm:ss.fffffffK, which keeps
        /// seven fractional-second digits and adds Z for Utc, an offset for Local and nothing for
        /// Unspecified; a null date omits the element. The setter replaces DatumStorna with the
        /// result of TryToDateTime.
        /// </summary>
        [XmlElement(ElementName = "datumstorna")]
        [JsonIgnore]
        public string DatumStornaString
        {
            get { return DatumStorna?.ToString("o"); }
            set { DatumStorna = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumZaznaceniNeproveditelnosti", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumZaznaceniNeproveditelnosti { get; set; }
        [XmlElement(ElementName = "datumzaznacenineproveditelnosti")]
        [JsonIgnore]
        public string DatumZaznaceniNeproveditelnostiString
        {
            get { return DatumZaznaceniNeproveditelnosti?.ToString("o"); }
            set { DatumZaznaceniNeproveditelnosti = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPoslednihoVraceniDoObehu", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumPoslednihoVraceniDoObehu { get; set; }
        /// <summary>
        /// The element names of this pair and the next, "datumposlednivracenidobehu" and
        /// "datumposledniprijeti", are not the lowercased JSON keys, so XML input must use these
        /// exact spellings.
        /// </summary>
        [XmlElement(ElementName = "datumposlednivracenidobehu")]
        [JsonIgnore]
        public string DatumPoslednihoVraceniDoObehuString
        {
            get { return DatumPoslednihoVraceniDoObehu?.ToString("o"); }
            set { DatumPoslednihoVraceniDoObehu = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPoslednihoPrijeti", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumPoslednihoPrijeti { get; set; }
        [XmlElement(ElementName = "datumposledniprijeti")]
        [JsonIgnore]
        public string DatumPoslednihoPrijetiString
        {
            get { return DatumPoslednihoPrijeti?.ToString("o"); }
            set { DatumPoslednihoPrijeti = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumRozdeleni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumRozdeleni { get; set; }
        [XmlElement(ElementName = "datumrozdeleni")]
        [JsonIgnore]
        public string DatumRozdeleniString
        {
            get { return DatumRozdeleni?.ToString("o"); }
            set { DatumRozdeleni = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumVyrizeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumVyrizeni { get; set; }
        [XmlElement(ElementName = "datumvyrizeni")]
        [JsonIgnore]
        public string DatumVyrizeniString
        {
            get { return DatumVyrizeni?.ToString("o"); }
            set { DatumVyrizeni = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumExpirace", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumExpirace { get; set; }
        [XmlElement(ElementName = "datumexpirace")]
        [JsonIgnore]
        public string DatumExpiraceString
        {
            get { return DatumExpirace?.ToString("o"); }
            set { DatumExpirace = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPlanovanehoVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumPlanovanehoVysetreni { get; set; }
        [XmlElement(ElementName = "datumplanovanehovysetreni")]
        [JsonIgnore]
        public string DatumPlanovanehoVysetreniString
        {
            get { return DatumPlanovanehoVysetreni?.ToString("o"); }
            set { DatumPlanovanehoVysetreni = value.TryToDateTime(); }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumSkutecneRealizaceVysetreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumSkutecneRealizaceVysetreni { get; set; }
        [XmlElement(ElementName = "datumskutecnerealizacevysetreni")]
        [JsonIgnore]
        public string DatumSkutecneRealizaceVysetreniString
        {
            get { return DatumSkutecneRealizaceVysetreni?.ToString("o"); }
            set { DatumSkutecneRealizaceVysetreni = value.TryToDateTime(); }
        }

        /// <summary>
        /// Include writes "icpZadatele": null when the getter returns null, rather than dropping
        /// the key.
        /// </summary>
        [XmlElement(ElementName = "icpzadatele")]
        [JsonProperty(PropertyName = "icpZadatele", NullValueHandling = NullValueHandling.Include)]
        public string IcpZadatele
        {
            get { return _icpZadatele.ToJsonValue(true); }
            set { _icpZadatele = value; }
        }
        private string _icpZadatele;

        /// <summary>
        /// Unlike the two other nullable flags above, Ignore drops pacientImplantat from JSON when
        /// it is null instead of writing null.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "pacientImplantat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? PacientImplantat { get; set; }
        [XmlElement(ElementName = "pacientimplantat")]
        [JsonIgnore]
        public string PacientImplantatString
        {
            get { return PacientImplantat?.ToString(); }
            set { PacientImplantat = value.ToBool(); }
        }

        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each item as its own repeated
        /// "vzorekdata" element with no wrapper, while JSON writes one "vzorekData" array; Ignore
        /// omits the key when the list is null.
        /// </summary>
        [XmlElement(ElementName = "vzorekdata")]
        [JsonProperty(PropertyName = "vzorekData", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_Vrozek> VzorekDataList { get; set; }

        /// <summary>
        /// A single nested object; Include writes "zasilka": null when it is unset.
        /// </summary>
        [XmlElement(ElementName = "zasilka")]
        [JsonProperty(PropertyName = "zasilka", NullValueHandling = NullValueHandling.Include)]
        public DTO_Zadanka_Zasilka Zasilka { get; set; }
        /// <summary>
        /// Uses the same unwrapped repeated-element XML layout as VzorekDataList.
        /// </summary>
        [XmlElement(ElementName = "dodatecnyprijemce")]
        [JsonProperty(PropertyName = "dodatecnyPrijemce", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_DodatecnyPrijemce> DodatecniPrijemceList { get; set; }

        [XmlElement(ElementName = "metodadata")]
        [JsonProperty(PropertyName = "metodaData", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Common_PolozkaCiselniku> MetodaDataList { get; set; }
    }
}
