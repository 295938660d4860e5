using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Položky Žádosti o podání stížnosti občanem v portálu.
    /// </summary>
    [Serializable]
    public class DTO_Common_PolozkyReklamace : DTO_Common_Osoba
    {
        /// <summary>
        /// Adresa
        /// </summary>
        [XmlElement(ElementName = "adresapobytu")]
        [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Adresa AdresaPobytu { get; set; }

        /// <summary>
        /// Kontaktní Adresa
        /// </summary>
        [XmlElement(ElementName = "kontaktniadresa")]
        [JsonProperty(PropertyName = "kontaktniAdresa", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Adresa KontaktniAdresa { get; set; }

        /// <summary>
        /// Doklady; the "doklady" element and JSON property are read and written by DokladyList of
        /// DTO_Common_Osoba, so this property takes part in neither.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DTO_Common_Doklady Doklady { get; set; }

        /// <summary>
        /// Each string property in this class keeps the raw value in a backing field and passes it
        /// through ToJsonValue(true) on every read, so a read can differ from what was set.
        /// </summary>
        private string _datovaSchranka;
        /// <summary>
        /// ID datové schránky
        /// </summary>
        [XmlElement(ElementName = "datovaschranka")]
        [JsonProperty(PropertyName = "datovaSchranka", NullValueHandling = NullValueHandling.Ignore)]
        public string DatovaSchranka { get => _datovaSchranka.ToJsonValue(true); set => _datovaSchranka = value; }

        /// <summary>
        /// The XML element name and the JSON property name differ in casing here, so renaming one
        /// does not rename the other.
        /// </summary>
        private string _omezeniSvepravnosti;
        /// <summary>
        /// Omezení svéprávnosti
        /// </summary>
        [XmlElement(ElementName = "omezenisvepravnosti")]
        [JsonProperty(PropertyName = "omezeniSvepravnosti", NullValueHandling = NullValueHandling.Ignore)]
        public string OmezeniSvepravnosti { get => _omezeniSvepravnosti.ToJsonValue(true); set => _omezeniSvepravnosti = value; }

        private string _registrujiciLekar;
        /// <summary>
        /// Registrující lékař
        /// </summary>
        [XmlElement(ElementName = "registrujicilekar")]
        [JsonProperty(PropertyName = "registrujiciLekar", NullValueHandling = NullValueHandling.Ignore)]
        public string RegistrujiciLekar { get => _registrujiciLekar.ToJsonValue(true); set => _registrujiciLekar = value; }

        /// <summary>
        /// The JSON name "opraveneniZbraneMunice" differs from the property name and the XML name
        /// "opravnenizbrane"; changing it alters what the service receives.
        /// </summary>
        private string _opraveniZbrane;
        /// <summary>
        /// Oprávněnost nošení zbraně a střeliva
        /// </summary>
        [XmlElement(ElementName = "opravnenizbrane")]
        [JsonProperty(PropertyName = "opraveneniZbraneMunice", NullValueHandling = NullValueHandling.Ignore)]
        public string OpraveniZbrane { get => _opraveniZbrane.ToJsonValue(true); set => _opraveniZbrane = value; }

        /// <summary>
        /// The JSON name is the long form "zpusobilostKRizeniMotorovychVozidel" while the XML
        /// element keeps the short "zpusobilostkrizeni".
        /// </summary>
        private string _zpusobilostRizeni;
        /// <summary>
        /// Způsobilost k řízení motorových vozidel
        /// </summary>
        [XmlElement(ElementName = "zpusobilostkrizeni")]
        [JsonProperty(PropertyName = "zpusobilostKRizeniMotorovychVozidel", NullValueHandling = NullValueHandling.Ignore)]
        public string ZpusobilostRizeni { get => _zpusobilostRizeni.ToJsonValue(true); set => _zpusobilostRizeni = value; }

        private string _statniObcanstvi;
        /// <summary>
        /// Státní občanství
        /// </summary>
        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get => _statniObcanstvi.ToJsonValue(true); set => _statniObcanstvi = value; }
    }
}
