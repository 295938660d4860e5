/*
 * Data contracts for notification requests. Each type reads its fields from lowercase XML elements
 * and writes them to JSON property names. Every string property keeps the raw value in a backing
 * field and returns it through ToJsonValue, so the XML serializer and Json.NET both see the
 * transformed value. DTO_SN_Notifikace is a root "data" element, and its subclasses
 * DTO_SN_Notifikace_Odelat and DTO_SN_Notifikace_PZS_Prijem reuse the same root name while adding
 * their own fields. The remaining classes are nested element types held in lists or single
 * properties.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using valvivex.bradelix.Helpers;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SN
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace
    {
        /// <summary>
        /// Holds the value exactly as set. The getter applies ToJsonValue on every read, including
        /// reads made by the serializers.
        /// </summary>
        private String _idKorelace;

        private String _typ;

        private String _zdrojovySystem;

        [XmlElement(ElementName = "idkorelace")]
        [JsonProperty(PropertyName = "idKorelace")]
        public String IdKorelace
        {
            get { return _idKorelace.ToJsonValue(); }
            set { this._idKorelace = value; }
        }

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ")]
        public String Typ
        {
            get { return _typ.ToJsonValue(); }
            set { this._typ = value; }
        }

        [XmlElement(ElementName = "zdrojovysystem")]
        [JsonProperty(PropertyName = "zdrojovySystem")]
        public String ZdrojovySystem
        {
            get { return _zdrojovySystem.ToJsonValue(); }
            set { this._zdrojovySystem = value; }
        }

        /// <summary>
        /// XmlElement on a list makes each item a repeated prijemce element directly under data,
        /// with no wrapper element. A null list produces no elements.
        /// </summary>
        [XmlElement(ElementName = "prijemce")]
        [JsonProperty(PropertyName = "prijemce")]
        public List<DTO_SN_Notifikace_Prijemce> PrijemceList { get; set; }

        /// <summary>
        /// Not part of XML in either direction. It starts as the construction time, so an object
        /// read from XML still carries that time into its JSON output.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "casovaZnacka")]
        public DateTime CasovaZnacka { get; set; } = DateTime.Now;

    }

    [Serializable]
    [ComVisible(false)]
    public class DTO_SN_Notifikace_Data
    {
        private String _hlavicka;

        private String _obsah;

        private String _pushText;

        [XmlElement(ElementName = "hlavicka")]
        [JsonProperty(PropertyName = "hlavicka")]
        public String Hlavicka
        {
            get { return _hlavicka.ToJsonValue(); }
            set { this._hlavicka = value; }
        }

        [XmlElement(ElementName = "obsah")]
        [JsonProperty(PropertyName = "obsah")]
        public String Obsah
        {
            get { return _obsah.ToJsonValue(); }
            set { this._obsah = value; }
        }

        [XmlElement(ElementName = "pushtext")]
        [JsonProperty(PropertyName = "pushText")]
        public String PushText
        {
            get { return _pushText.ToJsonValue(); }
            set { this._pushText = value; }
        }

        /// <summary>
        /// Each entry is a repeated datasablony element with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "datasablony")]
        [JsonProperty(PropertyName = "dataSablony")]
        public List<DTO_SN_Notifikace_Sablony> DataSablonyList { get; set; }
    }

    [Serializable]
    [ComVisible(false)]
    public class DTO_SN_Notifikace_Doruceni
    {
        private String _priorita;


        [XmlElement(ElementName = "priorita")]
        [JsonProperty(PropertyName = "priorita")]
        public String Priorita
        {
            get { return _priorita.ToJsonValue(); }
            set { this._priorita = value; }
        }
    }

    /// <summary>
    /// Shares the root element name data with its base class, so the same XML root can map to
    /// either type depending on which type is requested for deserialization.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_Odelat : DTO_SN_Notifikace
    {
        private String _kanal;

        private String _sablona;

        [XmlElement(ElementName = "kanal")]
        [JsonProperty(PropertyName = "kanal")]
        public String Kanal
        {
            get { return _kanal.ToJsonValue(); }
            set { this._kanal = value; }
        }

        [XmlElement(ElementName = "sablona")]
        [JsonProperty(PropertyName = "sablona")]
        public String Sablona
        {
            get { return _sablona.ToJsonValue(); }
            set { this._sablona = value; }
        }


        /// <summary>
        /// Used only for JSON. XML goes through the string property below, which controls the
        /// format.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "planOdeslani")]
        public DateTime? PlanOdeslani { get; set; }

        [XmlElement(ElementName =  "planodeslani")]
        [JsonIgnore]
        public String planOdeslaniAsString
        {
            // The format has no fractional seconds or offset, so a time of 14:05:09.750 is written
            // as T14:05:09. A null value returns null, and the element is then not written.
            get { return PlanOdeslani?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            // A null or empty string clears the value. Any other text goes through
            // ConvertExtensions.TryToDateTime.
            set { PlanOdeslani = !value.IsNotNullOrEmpty() ? null : ConvertExtensions.TryToDateTime(value); }
        }

        [XmlElement(ElementName = "doruceni")]
        [JsonProperty(PropertyName = "doruceni")]
        public DTO_SN_Notifikace_Doruceni Doruceni { get; set; }

        [XmlElement(ElementName ="datanotifikace")]
        [JsonProperty(PropertyName = "dataNotifikace")]
        public DTO_SN_Notifikace_Data Data { get; set; }
    }

    [Serializable]
    [ComVisible(false)]
    public class DTO_SN_Notifikace_Predmet
    {
        private String _id;

        private String _typ;

        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public String Id
        {
            get { return _id.ToJsonValue(); }
            set { this._id = value; }
        }

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ")]
        public String Typ
        {
            get { return _typ.ToJsonValue(); }
            set { this._typ = value; }
        }
    }

    [Serializable]
    [ComVisible(false)]
    public class DTO_SN_Notifikace_Prijemce
    {
        private String _id;

        private String _typ;

        private String _emial;

        private String _telefon;

        private String _urlSluzby;


        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public String Id
        {
            get { return _id.ToJsonValue(); }
            set { this._id = value; }
        }

        [XmlElement(ElementName = "typ")]
        [JsonProperty(PropertyName = "typ")]
        public String Typ
        {
            get { return _typ.ToJsonValue(); }
            set { this._typ = value; }
        }

        /// <summary>
        /// The XML element is emial while the JSON property is email, so the two formats use
        /// different names for this field.
        /// </summary>
        [XmlElement(ElementName = "emial")]
        [JsonProperty(PropertyName = "email")]
        public String Emial
        {
            get { return _emial.ToJsonValue(); }
            set { this._emial = value; }
        }

        [XmlElement(ElementName = "telefon")]
        [JsonProperty(PropertyName = "telefon")]
        public String Telefon
        {
            get { return _telefon.ToJsonValue(); }
            set { this._telefon = value; }
        }

        /// <summary>
        /// The JSON name stays all lowercase as urlsluzby, unlike the camel-case names used
        /// elsewhere in these types.
        /// </summary>
        [XmlElement(ElementName = "urlsluzby")]
        [JsonProperty(PropertyName = "urlsluzby")]
        public String UrlSluzby
        {
            get { return _urlSluzby.ToJsonValue(); }
            set { this._urlSluzby = value; }
        }
    }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SN_Notifikace_PZS_Prijem : DTO_SN_Notifikace
    {
        private String _id;

        /// <summary>
        /// Defaults to NORMAL, so XML without a priorita element, or an object never given a
        /// priority, still carries NORMAL.
        /// </summary>
        private String _priorita = "NORMAL";

        private String _hlavicka;

        private String _obsah;

        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public String Id
        {
            get { return _id.ToJsonValue(); }
            set { this._id = value; }
        }

        [XmlElement(ElementName = "priorita")]
        [JsonProperty(PropertyName = "priorita")]
        public String Priorita
        {
            get { return _priorita.ToJsonValue(); }
            set { this._priorita = value; }
        }

        [XmlElement(ElementName = "hlavicka")]
        [JsonProperty(PropertyName = "hlavicka")]
        public String Hlavicka
        {
            get { return _hlavicka.ToJsonValue(); }
            set { this._hlavicka = value; }
        }

        [XmlElement(ElementName = "obsah")]
        [JsonProperty(PropertyName = "obsah")]
        public String Obsah
        {
            get { return _obsah.ToJsonValue(); }
            set { this._obsah = value; }
        }

        /// <summary>
        /// Each subject is a repeated predmet element under data.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmet")]
        public List<DTO_SN_Notifikace_Predmet> PredmetList { get; set; }

    }

    /// <summary>
    /// Each instance is one datasablony entry made of nazev, hodnota and popis.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_SN_Notifikace_Sablony
    {
        private String _nazev;

        private String _hodnota;

        private String _popis;

        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev")]
        public String Nazev
        {
            get { return _nazev.ToJsonValue(); }
            set { this._nazev = value; }
        }

        [XmlElement(ElementName = "hodnota")]
        [JsonProperty(PropertyName = "hodnota")]
        public String Hodnota
        {
            get { return _hodnota.ToJsonValue(); }
            set { this._hodnota = value; }
        }

        [XmlElement(ElementName = "popis")]
        [JsonProperty(PropertyName = "popis")]
        public String Popis
        {
            get { return _popis.ToJsonValue(); }
            set { this._popis = value; }
        }
    }
}
