/*
 * Request classes here can be read from XML under a root element named data and written as JSON
 * under different, mostly camelCase key names, with each string getter returning ToJsonValue(true)
 * of its stored field instead of the raw value. KRPZS_Notifikace and KRPZS_NotifikaceAsync are the
 * COM-exposed entry points. Each of their service methods passes the KRPZS module, one
 * ServicesEnum value and the caller's config and request to ServiceManager. The synchronous class
 * owns one KRPZS_NotifikaceAsync instance in its Async field and forwards Dispose to it. Every
 * data class in this file is marked ComVisible(false), so COM clients see only the two entry
 * classes.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.KRPZS
{
    /// <summary>
    /// Request class whose flag is carried as text in XML and as a real boolean in JSON. Its string
    /// getters return ToJsonValue(true) of the stored field, so both serializers see that result
    /// rather than the value that was assigned.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Vyhledat_Odber
    {
        /// <summary>
        /// Backing fields hold values exactly as set. Only the getters apply ToJsonValue(true), so
        /// reading a property back may not return what was written to it.
        /// </summary>
        private string _idSubskripce;
        private string _kanalTyp;
        private string _subjektId;
        private string _subjektTyp;

        [XmlElement(ElementName = "idsubskripce")]
        [JsonProperty(PropertyName = "idSubskripce")]
        public string IdSubskripce
        {
            set
            {
                _idSubskripce = value;
            }
            get
            {
                return _idSubskripce.ToJsonValue(true);
            }
        }
        /// <summary>
        /// The same list is named predmet in XML but predmetId in JSON. Because XmlElement sits on
        /// a List, each item is a repeated predmet element directly under data, with no wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmetId")]
        public List<DTO_KRPZS_Notifikace_Odber_Predmet> PredmetList { get; set; }        
        /// <summary>
        /// XML-only text view of VsechnySubskripce. The setter converts the element text with
        /// ToBool and stores it in the bool property. The getter lowercases bool.ToString, so true
        /// is written as the text true rather than True.
        /// </summary>
        [XmlElement(ElementName = "hledatvse")]
        [JsonIgnore]
        public string VsechnySubskripceStr
        {
            set
            {
                VsechnySubskripce = value.ToBool();
            }
            get
            {
                return VsechnySubskripce.ToString().ToLower();
            }
        }
        /// <summary>
        /// JSON-only view of the same flag. It starts as true, so an XML request without a
        /// hledatvse element still sends vsechnySubskripce as true.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vsechnySubskripce")]
        public bool VsechnySubskripce { set; get; } = true;
        /// <summary>
        /// With NullValueHandling.Ignore, the key kanalTyp is left out of the JSON whenever the
        /// getter returns null. This differs from idSubskripce above, which has no such setting and
        /// is written as null.
        /// </summary>
        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string KanalTyp
        {
            set
            {
                _kanalTyp = value;
            }
            get
            {
                return _kanalTyp.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId
        {
            set
            {
                _subjektId = value;
            }
            get
            {
                return _subjektId.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp
        {
            set
            {
                _subjektTyp = value;
            }
            get
            {
                return _subjektTyp.ToJsonValue(true);
            }
        }
    }

    /// <summary>
    /// Payload with a list of items, one recipients object and the same channel and subject strings
    /// as the class above. Each of these is omitted from JSON when null.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Zalozit_Odber
    {
        private string _kanalTyp;
        private string _subjektId;
        private string _subjektTyp;

        #region Public properties

        /// <summary>
        /// Unlike the class above, this list keeps the name predmet in JSON as well as in XML.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_KRPZS_Notifikace_Odber_Predmet> PredmetList { get; set; }

        /// <summary>
        /// A single nested object, not a list. Its own fields are mapped by
        /// DTO_KRPZS_Notifikace_Prijemce.
        /// </summary>
        [XmlElement(ElementName = "prijemci")]
        [JsonProperty(PropertyName = "prijemci", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_KRPZS_Notifikace_Prijemce Prijemci { get; set; }

        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string KanalTyp
        {
            set
            {
                _kanalTyp = value;
            }
            get
            {
                return _kanalTyp.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId
        {
            set
            {
                _subjektId = value;
            }
            get
            {
                return _subjektId.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp
        {
            set
            {
                _subjektTyp = value;
            }
            get
            {
                return _subjektTyp.ToJsonValue(true);
            }
        }

        #endregion
    }

    /// <summary>
    /// Payload carrying a subscription id, a list of items and subject strings, with the same
    /// backing-field and getter pattern as the classes above.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Zrusit_Odber
    {
        private string _idSubskripce;
        private string _subjektId;
        private string _subjektTyp;

        #region Public properties

        /// <summary>
        /// There is no NullValueHandling here, so the key idSubskripce is always present in the
        /// JSON, as null when the getter returns null.
        /// </summary>
        [XmlElement(ElementName = "idsubskripce")]
        [JsonProperty(PropertyName = "idSubskripce")]
        public string IdSubskripce
        {
            set
            {
                _idSubskripce = value;
            }
            get
            {
                return _idSubskripce.ToJsonValue(true);
            }
        }
        /// <summary>
        /// XML reads repeated predmetid elements and JSON writes the list as predmetId. With no
        /// NullValueHandling, a list that was never set is written as null.
        /// </summary>
        [XmlElement(ElementName = "predmetid")]
        [JsonProperty(PropertyName = "predmetId")]
        public List<DTO_KRPZS_Notifikace_Odber_Predmet> PredmetIdList { get; set; }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId
        {
            set
            {
                _subjektId = value;
            }
            get
            {
                return _subjektId.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp
        {
            set
            {
                _subjektTyp = value;
            }
            get
            {
                return _subjektTyp.ToJsonValue(true);
            }
        }

        #endregion
    }

    /// <summary>
    /// The XML element kraj maps to the JSON key krajKod. The stored value passes through
    /// ToJsonValue(true) on read, like the other strings here.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Hledat_Misto
    {
        private string _kraj;

        [XmlElement(ElementName = "kraj")]
        [JsonProperty(PropertyName = "krajKod")]
        public string Kraj
        {
            set
            {
                _kraj = value;
            }
            get
            {
                return _kraj.ToJsonValue(true);
            }
        }
    }

    /// <summary>
    /// Single-field payload; nazev keeps the same name in XML and JSON.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Hledat_Nazev
    {
        private string _nazev;

        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev")]
        public string Nazev
        {
            set
            {
                _nazev = value;
            }
            get
            {
                return _nazev.ToJsonValue(true);
            }
        }
    }

    /// <summary>
    /// Adds a URL list to the members inherited from DTO_KRPZS_Hledat_Ico. XML reads repeated url
    /// elements directly under data, and JSON writes them as the array urls, omitted when the list
    /// is null.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Nastavit_UrlProNotifikace : DTO_KRPZS_Hledat_Ico
    {
        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "urls", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> UrlProNotifikaceList { get; set; }
    }

    /// <summary>
    /// Payload whose date is held as a DateTime for JSON and as text for XML, plus two nested
    /// objects. An XML date that does not parse stops deserialization with an exception.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRPZS_Reklamuj_Udaj
    {
        private string _ico;
        private string _popisReklamace;
        private string _zduvodneni;

        #region Public properties

        /// <summary>
        /// XmlIgnore means XML fills this only through DatumReklamaceStr. DateTime is a value type,
        /// so NullValueHandling.Ignore never omits it. Without a datumreklamace element it stays
        /// DateTime.MinValue and is still written through DateTimeConverter.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime DatumReklamace { set; get; }
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            set
            {
                _ico = value;
            }
            get
            {
                return _ico.ToJsonValue(true);
            }
        }
        /// <summary>
        /// Text bridge used only by XML. JsonIgnore keeps it out of JSON, so the date is sent once,
        /// through DatumReklamace.
        /// </summary>
        [XmlElement(ElementName = "datumreklamace")]
        [JsonIgnore]
        public string DatumReklamaceStr
        {
            set
            {
                // DateTime.TryParse uses the current culture, so the accepted formats depend on
                // the machine's settings. A null, empty or unparseable value makes TryParse return
                // false, and the setter then throws a plain Exception instead of keeping a default
                // date.
                if (!DateTime.TryParse(value, out DateTime datum)) throw new Exception("Neplatný formát data v elementu 'datumReklamace'");
                DatumReklamace = datum;
            }
            // Text parsed without an offset gets Kind Unspecified, which ToUniversalTime treats as
            // local time. Such a value therefore shifts by the machine's UTC offset on output,
            // while text ending in Z is parsed to local time and converted back unchanged.
            get
            {
                // The pattern gives year-month-day, a literal T, 24-hour time with milliseconds,
                // then a Z. Z is not a custom format specifier, so the value is converted to UTC
                // before it is written as fixed text.
                return DatumReklamace.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            }
        }
        [XmlElement(ElementName = "popisreklamace")]
        [JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisReklamace
        {
            set
            {
                _popisReklamace = value;
            }
            get
            {
                return _popisReklamace.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "zduvodneni")]
        [JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Zduvodneni
        {
            set
            {
                _zduvodneni = value;
            }
            get
            {
                return _zduvodneni.ToJsonValue(true);
            }
        }
        /// <summary>
        /// This nested type has no XmlRoot of its own and is read here as the child element
        /// udajreklamace.
        /// </summary>
        [XmlElement(ElementName = "udajreklamace")]
        [JsonProperty(PropertyName = "udajReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_KRPZS_PolozkyReklamacePracoviste Udaj { set; get; }
        [XmlElement(ElementName = "reklamujici")]
        [JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_KRPZS_Reklamujici Reklamujici { set; get; }

        #endregion
    }

    /// <summary>
    /// String fields nested in the payload above. Most XML names are short lowercase words, while
    /// several JSON keys add a prefix such as poskytovatel or kontaktni, so a renamed field must be
    /// changed in both attributes. Every value is kept as a string and passes through
    /// ToJsonValue(true) on read.
    /// </summary>
    [ComVisible(false)]
    public class DTO_KRPZS_PolozkyReklamacePracoviste
    {
        /// <summary>
        /// Each backing field pairs with one property below, and no setter validates its input.
        /// </summary>
        private string _ico;
        private string _nazev;
        private string _adresa;
        private string _typPoskytovatele;
        private string _email;
        private string _telefon;
        private string _web;
        private string _datovaSchranka;
        private string _rozhodnuti;
        private string _opravneni;
        private string _ordinacniDoba;
        private string _sluzby;
        private string _zdravotnickeZarizeni;
        private string _pocetLuzek;
        private string _pristrojovaTechnika;
        private string _vymennaSit;

        #region Public properties

        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "poskytovatelIco", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            set
            {
                _ico = value;
            }
            get
            {
                return _ico.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "poskytovatelNazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev
        {
            set
            {
                _nazev = value;
            }
            get
            {
                return _nazev.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresa", NullValueHandling = NullValueHandling.Ignore)]
        public string Adresa
        {
            set
            {
                _adresa = value;
            }
            get
            {
                return _adresa.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typPoskytovatele", NullValueHandling = NullValueHandling.Ignore)]
        public string TypPoskytovatele
        {
            set
            {
                _typPoskytovatele = value;
            }
            get
            {
                return _typPoskytovatele.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "email")]
        [JsonProperty(PropertyName = "kontaktniEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string Email
        {
            set
            {
                _email = value;
            }
            get
            {
                return _email.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "telefon")]
        [JsonProperty(PropertyName = "kontaktniTelefon", NullValueHandling = NullValueHandling.Ignore)]
        public string Telefon
        {
            set
            {
                _telefon = value;
            }
            get
            {
                return _telefon.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "web")]
        [JsonProperty(PropertyName = "kontaktniWeb", NullValueHandling = NullValueHandling.Ignore)]
        public string Web
        {
            set
            {
                _web = value;
            }
            get
            {
                return _web.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "datovaschranka")]
        [JsonProperty(PropertyName = "datovaSchranka", NullValueHandling = NullValueHandling.Ignore)]
        public string DatovaSchranka
        {
            set
            {
                _datovaSchranka = value;
            }
            get
            {
                return _datovaSchranka.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "rozhodnuti")]
        [JsonProperty(PropertyName = "rozhodnuti", NullValueHandling = NullValueHandling.Ignore)]
        public string Rozhodnuti
        {
            set
            {
                _rozhodnuti = value;
            }
            get
            {
                return _rozhodnuti.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "opravneni")]
        [JsonProperty(PropertyName = "opravneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Opravneni
        {
            set
            {
                _opravneni = value;
            }
            get
            {
                return _opravneni.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "ordinacnidoba")]
        [JsonProperty(PropertyName = "provozniOrdinacniDoba", NullValueHandling = NullValueHandling.Ignore)]
        public string OrdinacniDoba
        {
            set
            {
                _ordinacniDoba = value;
            }
            get
            {
                return _ordinacniDoba.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "sluzby")]
        [JsonProperty(PropertyName = "sluzby", NullValueHandling = NullValueHandling.Ignore)]
        public string Sluzby
        {
            set
            {
                _sluzby = value;
            }
            get
            {
                return _sluzby.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "zdravotnickezarizeni")]
        [JsonProperty(PropertyName = "zdravotnickeZarizeni", NullValueHandling = NullValueHandling.Ignore)]
        public string ZdravotnickeZarizeni
        {
            set
            {
                _zdravotnickeZarizeni = value;
            }
            get
            {
                return _zdravotnickeZarizeni.ToJsonValue(true);
            }
        }

        /// <summary>
        /// Held as text, so no numeric check or conversion happens in XML or JSON.
        /// </summary>
        [XmlElement(ElementName = "pocetluzek")]
        [JsonProperty(PropertyName = "pocetLuzek", NullValueHandling = NullValueHandling.Ignore)]
        public string PocetLuzek
        {
            set
            {
                _pocetLuzek = value;
            }
            get
            {
                return _pocetLuzek.ToJsonValue(true);
            }
        }
        [XmlElement(ElementName = "pristrojovatechnika")]
        [JsonProperty(PropertyName = "pristrojovatechnika", NullValueHandling = NullValueHandling.Ignore)]
        public string PristrojovaTechnika
        {
            set
            {
                _pristrojovaTechnika = value;
            }
            get
            {
                return _pristrojovaTechnika.ToJsonValue(true);
            }
        }

        [XmlElement(ElementName = "vymennasit")]
        [JsonProperty(PropertyName = "vymennaSit", NullValueHandling = NullValueHandling.Ignore)]
        public string VymennaSit
        {
            set
            {
                _vymennaSit = value;
            }
            get
            {
                return _vymennaSit.ToJsonValue(true);
            }
        }

        #endregion
    }

    /// <summary>
    /// COM entry point with a fixed Guid, so its COM class identity does not change between builds.
    /// Each service method forwards the KRPZS module, one ServicesEnum value and the caller's
    /// arguments to ServiceManager.StartService and returns its int result unchanged.
    /// </summary>
    [ComVisible(true)]
    [Guid("C73844F6-E870-4B27-AF36-202980D23227")]
    public class KRPZS_Notifikace
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// Hidden from COM, so only .NET callers can reach it. It returns at once when Disposing is
        /// true and otherwise forwards to the Async instance.
        /// </summary>
        [ComVisible(false)]
        public void Dispose()
        {
            if (Disposing) return;

            Async.Dispose();
        }


        /// <summary>
        /// Stream variant: config, request and response are all COM IStream objects supplied by the
        /// caller, and the method itself returns only the int from StartService.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitOdberXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek, response);
        }
        /// <summary>
        /// String variant of the same service: the response comes back through the out parameter,
        /// and the int result is passed through as is.
        /// </summary>
        [ComVisible(true)]
        public int ZalozitOdberStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek, out response);
        }

        /// <summary>
        /// Same pattern for ZRUSIT_ODBER. The stream and string variants differ only in how data is
        /// passed, which selects the matching StartService overload.
        /// </summary>
        [ComVisible(true)]
        public int ZrusitOdberXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek, response);
        }
        [ComVisible(true)]
        public int ZrusitOdberStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek, out response);
        }

        /// <summary>
        /// Same pattern again for VYHLEDAT_ODBER.
        /// </summary>
        [ComVisible(true)]
        public int VyhledatOdberXml(IStream config, IStream pozadavek, IStream response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek, response);
        }
        [ComVisible(true)]
        public int VyhledatOdberStr(string config, string pozadavek, out string response)
        {
            return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek, out response);
        }

        #region Public properties

        /// <summary>
        /// Public field, created with each instance, that gives COM clients the asynchronous
        /// versions of the same three services. Dispose above forwards to it.
        /// </summary>
        [ComVisible(true)]
        public KRPZS_NotifikaceAsync Async = new KRPZS_NotifikaceAsync();

        #endregion
    }




    #region Async

    /// <summary>
    /// Asynchronous counterpart with its own fixed Guid. Its methods take no response argument and
    /// return the string form of whatever ServiceManager.StartServiceAsync returns, so the caller
    /// gets that value rather than the service's response.
    /// </summary>
    [ComVisible(true)]
    [Guid("B68B8BEF-3CFF-4DF0-B666-5D3A47010FD6")]
    public class KRPZS_NotifikaceAsync
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        [ComVisible(false)]
        public void Dispose()
        {
            if (Disposing) return;
        }


        /// <summary>
        /// The stream and string variants build identical calls, and only the argument types
        /// differ, which picks the matching StartServiceAsync overload.
        /// </summary>
        [ComVisible(true)]
        public string ZalozitOdberXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZalozitOdberStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZALOZIT_ODBER, config, pozadavek).ToString();
        }

        /// <summary>
        /// Same pattern for ZRUSIT_ODBER, returning the string form of the StartServiceAsync
        /// result.
        /// </summary>
        [ComVisible(true)]
        public string ZrusitOdberXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string ZrusitOdberStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_ZRUSIT_ODBER, config, pozadavek).ToString();
        }

        /// <summary>
        /// Same pattern for VYHLEDAT_ODBER.
        /// </summary>
        [ComVisible(true)]
        public string VyhledatOdberXml(IStream config, IStream pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
        }
        [ComVisible(true)]
        public string VyhledatOdberStr(string config, string pozadavek)
        {
            return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.KRPZS_NOTIFIKACE_VYHLEDAT_ODBER, config, pozadavek).ToString();
        }
    }

    #endregion
}
