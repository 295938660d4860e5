using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Data vstup\vystup pro zalo≈æen√≠ lokaƒçn√≠ho z√°znamu o alergii pacienta (AlergieV2Zalozit)
    /// </summary>
    [Serializable, ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_SZZ_AlergieV2_Zalozit : DTO_SZZ_AlergieV2_Zaznam
    {

    }
    /// <summary>
    /// Z√°znam alergie pacienta pou≈æit√Ω pro z√°lo≈æen√≠ nebo zmƒõnu z√°znamu
    /// </summary>
    [Serializable, ComVisible(false)]
    public class DTO_SZZ_AlergieV2_Zaznam : DTO_SZZ_PacientContext
    {
        /// <summary>
        /// Backing fields hold the raw value as set; the getters pass it through Helper.ToJsonValue
        /// on every read, so what serializers see can differ from what was assigned.
        /// </summary>
        private string _nazev;
        private string _poznamka;

        /// <summary>
        /// N√°zev alergie, pokud je u alergenu nezn√°m√Ω a ≈°kolen√Ω personel mƒõn√≠ alergeny v Centr√°ln√≠m √∫lo≈æi≈°ti alergi√≠, nen√≠ vyplnƒõn
        /// </summary>
        [XmlElement(ElementName = "nazev"), JsonProperty("nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev
        {
            // The same getter feeds both the XML and the JSON serializer, so any change to the
            // conversion affects both formats.
            get
            {
                return Helper.ToJsonValue(_nazev, true);
            }
            set
            {
                // Stored unconverted; the conversion is applied only on read, so setting a value
                // and reading it back may not return the same string.
                _nazev = value;
            }
        }

        /// <summary>
        /// Kategorie alergenu, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGENY
        /// </summary>
        [XmlElement(ElementName = "alergen"), JsonProperty("alergen", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Alergen { get; set; }

        /// <summary>
        /// Kategorie alergenu, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGEN_KATEGORIE
        /// </summary>
        [XmlElement(ElementName = "kategoriealergenu"), JsonProperty("kategorieAlergenu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku KategorieAlergenu { get; set; }

        /// <summary>
        /// Krtiƒçnost ≈°patenlivosti alergenu, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGEN_KRITICNOST
        /// </summary>
        [XmlElement(ElementName = "kriticnost"), JsonProperty("kriticnost", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Kriticnost { get; set; }

        /// <summary>
        /// Typ alergick√© reakce, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGEN_TYPREAKCE
        /// </summary>
        [XmlElement(ElementName = "typreakce"), JsonProperty("typReakce", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku TypReakce { get; set; }

        /// <summary>
        /// Manifestace alergick√© reakce, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGEN_MANIFESTACEREAKCE
        /// </summary>
        [XmlElement(ElementName = "manifestacereakce"), JsonProperty("manifestaceReakce", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Common_PolozkaCiselniku> ManifestaceReakce { get; set; }

        /// <summary>
        /// Z√°va≈ænost alergick√© reakce, mo≈æn√© hodnoty z ƒç√≠seln√≠ku ALERGEN_ZAVAZNOST
        /// </summary>
        [XmlElement(ElementName = "zavaznostreakce"), JsonProperty("zavaznostReakce", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku ZavaznostReakce { get; set; }

        /// <summary>
        /// Datum, kdy ordinuj√≠c√≠ zjistil osobnƒõ alergii pacienta na dan√Ω alergen, nelze zadat budouc√≠ datum
        /// </summary>
        [XmlIgnore, JsonProperty("datumZjisteni", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumZjisteni { get; set; }

        /// <summary>
        /// XML carries the date as text through this property because DatumZjisteni itself is
        /// XmlIgnore; JSON uses DatumZjisteni with its converter instead.
        /// </summary>
        [XmlElement(ElementName = "datumzjisteni"), JsonIgnore]
        public string DatumZjisteniAsString
        {
            // Writes local time without an offset, e.g. 2023-05-04T08:30:00; a null date gives
            // null, so the element is omitted from the XML.
            get
            { return DatumZjisteni?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            // Parsing goes through Helper.TryToDateTime, so text it cannot read sets DatumZjisteni
            // from whatever that helper returns rather than throwing here.
            set
            { DatumZjisteni = Helper.TryToDateTime(value); }
        }

        /// <summary>
        /// Pozn√°mka k dan√© alergii
        /// </summary>
        [XmlElement(ElementName = "poznamka"), JsonProperty("poznamka", NullValueHandling = NullValueHandling.Ignore)]
        public string Poznamka
        {
            get
            {
                // Read goes through the same conversion as Nazev, so both text fields behave alike
                // in the XML and the JSON output.
                return Helper.ToJsonValue(_poznamka, true);
            }
            set
            {
                _poznamka = value;
            }
        }
    }
}
