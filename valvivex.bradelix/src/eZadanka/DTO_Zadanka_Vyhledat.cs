/*
 * Search filter sent under the data root, made of plain string criteria, a date range, a
 * method-code list, a closed flag and a nested DTO_Common_Strankovani. The dates and the flag are
 * modelled twice: a typed nullable property that only JSON sees, and a string twin that only XML
 * sees. Each twin converts to and from its typed property, so a value set through either side is
 * visible to both serializers. Every JSON member is skipped when null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Common;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// DTO
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [XmlRoot("data")]
    public class DTO_Zadanka_Vyhledat
    {
        /// <summary>
        /// The XML element is rid but the JSON name is pacient, so the same value travels under
        /// different names in the two formats. DTO_Zadanka_VyhledatAktivni maps rid to rid instead.
        /// </summary>
        private string _rid;
        [XmlElement(ElementName = "rid")]
        [JsonProperty("pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Rid
        {
            get { return _rid.ToJsonValue(convertToString: true); }
            set { _rid = value; }
        }

        private string _autor;
        [XmlElement(ElementName = "autor")]
        [JsonProperty("autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor
        {
            get { return _autor.ToJsonValue(convertToString: true); }
            set { _autor = value; }
        }

        private string _prijemce;
        [XmlElement(ElementName = "prijemce")]
        [JsonProperty("prijemce", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijemce
        {
            get { return _prijemce.ToJsonValue(convertToString: true); }
            set { _prijemce = value; }
        }

        private string _poskytovatel;
        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty("poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public string Poskytovatel
        {
            get { return _poskytovatel.ToJsonValue(convertToString: true); }
            set { _poskytovatel = value; }
        }

        /// <summary>
        /// Typed date that Json.NET reads through DateTimeConverter. XmlSerializer ignores it and
        /// uses DatumOdString instead.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("datumOd", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; }

        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        public string DatumOdString
        {
            // Writes the date only, so a value with a time part loses the time. Null yields null,
            // and XmlSerializer then leaves the element out.
            get
            {
                return DatumOd == null ? null : DatumOd.Value.ToString("yyyy-MM-dd");
            }
            // Parsing is left to TryToDateTime, and whatever it returns, null included, replaces
            // DatumOd, so DatumOd and this string never disagree.
            set
            {
                DatumOd = value.TryToDateTime();
            }
        }

        /// <summary>
        /// Same typed and string pairing as DatumOd, with the same date-only XML format.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("datumDo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumDo { get; set; }

        [XmlElement(ElementName = "datumdo")]
        [JsonIgnore]
        public string DatumDoString
        {
            get
            {
                return DatumDo == null ? null : DatumDo.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DatumDo = value.TryToDateTime();
            }
        }

        private string _kod;
        [XmlElement(ElementName = "kod")]
        [JsonProperty("kod", NullValueHandling = NullValueHandling.Ignore)]
        public string Kod
        {
            get { return _kod.ToJsonValue(convertToString: true); }
            set { _kod = value; }
        }

        private string _id;
        [XmlElement(ElementName = "id")]
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id
        {
            get { return _id.ToJsonValue(convertToString: true); }
            set { _id = value; }
        }

        private string _stav;
        [XmlElement(ElementName = "stav")]
        [JsonProperty("stav", NullValueHandling = NullValueHandling.Ignore)]
        public string Stav
        {
            get { return _stav.ToJsonValue(convertToString: true); }
            set { _stav = value; }
        }

        private string _typZadanky;
        [XmlElement(ElementName = "typzadanky")]
        [JsonProperty("typZadanky", NullValueHandling = NullValueHandling.Ignore)]
        public string TypZadanky
        {
            get { return _typZadanky.ToJsonValue(convertToString: true); }
            set { _typZadanky = value; }
        }

        private string _priorita;
        [XmlElement(ElementName = "priorita")]
        [JsonProperty("priorita", NullValueHandling = NullValueHandling.Ignore)]
        public string Priorita
        {
            get { return _priorita.ToJsonValue(convertToString: true); }
            set { _priorita = value; }
        }

        /// <summary>
        /// XML nests each code as a kod child inside one metoda element, while JSON writes a flat
        /// string array.
        /// </summary>
        [XmlArray(ElementName = "metoda")]
        [XmlArrayItem(ElementName = "kod")]
        [JsonProperty("metoda", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Metoda { get; set; }

        [XmlIgnore]
        [JsonProperty("uzavrena", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Uzavrena { get; set; }

        [XmlElement(ElementName = "uzavrena")]
        [JsonIgnore]
        public string UzavrenaString
        {
            // A bool? prints True or False, which is lowered here to true or false. Null gives
            // null, and the element is then omitted.
            get
            {
                return Uzavrena == null ? null : Uzavrena.ToString().ToLower();
            }
            // The result of ToBool, null included, replaces Uzavrena.
            set
            {
                Uzavrena = value.ToBool();
            }
        }

        [XmlElement(ElementName = "strankovani")]
        [JsonProperty("strankovani", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Strankovani Strankovani { get; set; }
    }
}
