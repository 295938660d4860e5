/*
 * Holds one address for exchange as both JSON and XML, on top of the common element metadata. Text
 * parts are kept raw in private fields and pass through ToJsonValue(true) each time they are read,
 * so callers and both serializers get the processed form while the stored value stays as assigned.
 * The postal code and the two house numbers are nullable ints for JSON, and each has a string twin
 * that XML reads and writes instead. The attributes split each pair so every format sees exactly
 * one member of it, and null values are left out of the JSON.
 */
namespace valvivex.bradelix.DTO
{
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Dynamická komunikační DTO, pro ADRESA.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_Common_Adresa : DTO_Common_ElementMetadata
    {
        /// <summary>
        /// Raw values as assigned; the public getters never return these directly but run them
        /// through ToJsonValue(true) first.
        /// </summary>
        private string _stat;
        private string _obec;
        private string _ulice;
        private string _cisloOrientacni;
        private string _cisloJine;
        private string _poBox;
        private string _popis;

        /// <summary>
        /// Pole pro Adresu - ruian Id.
        /// </summary>
        [XmlElement(ElementName = "ruianid")]
        [JsonProperty(PropertyName = "ruianId", NullValueHandling = NullValueHandling.Ignore)]
        public long? RuianId
        {
            get;
            set;
        }

        /// <summary>
        /// Pole pro Adresu - stát.
        /// </summary>
        [XmlElement(ElementName = "stat")]
        [JsonProperty(PropertyName = "stat", NullValueHandling = NullValueHandling.Ignore)]
        public string Stat
        {
            get
            {
                // Conversion happens on read, not on write, so the field keeps the original text
                // and every read repeats the conversion.
                return this._stat.ToJsonValue(true);
            }

            set
            {
                this._stat = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - obec.
        /// </summary>
        [XmlElement(ElementName = "obec")]
        [JsonProperty(PropertyName = "obec", NullValueHandling = NullValueHandling.Ignore)]
        public string Obec
        {
            get
            {
                return this._obec.ToJsonValue(true);
            }

            set
            {
                this._obec = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - PSČ.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "psc", NullValueHandling = NullValueHandling.Ignore)]
        public int? Psc
        {
            // Carried only in JSON; XML goes through PscAsString, and both read and write this one
            // value.
            get;
            set;
        }

        /// <summary>
        /// Pole pro Adresu - PSČ.
        /// </summary>
        [XmlElement(ElementName = "psc")]
        [JsonIgnore]
        public string PscAsString
        {
            get
            {
                // Nullable<int>.ToString gives an empty string, not null, when no code is set, so
                // XML gets an empty psc element; the house-number twins return null in that case
                // instead.
                return this.Psc.ToString();
            }

            set
            {
                // Expects a non-null string, since Trim is called on it directly; inner spaces are
                // dropped before conversion, so "110 00" becomes "11000" and only then goes to
                // ToInt.
                this.Psc = value.Trim().Replace(" ", string.Empty).ToInt();
            }
        }

        /// <summary>
        /// Pole pro Adresu - ulice.
        /// </summary>
        [XmlElement(ElementName = "ulice")]
        [JsonProperty(PropertyName = "ulice", NullValueHandling = NullValueHandling.Ignore)]
        public string Ulice
        {
            get
            {
                return this._ulice.ToJsonValue(true);
            }

            set
            {
                this._ulice = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - číslo popisné.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "cisloPopisne", NullValueHandling = NullValueHandling.Ignore)]
        public int? CisloPopisne
        {
            get;
            set;
        }

        /// <summary>
        /// Pole pro Adresu - číslo popisné.
        /// </summary>
        [XmlElement(ElementName = "cislopopisne")]
        [JsonIgnore]
        public string CisloPopisneAsString
        {
            get
            {
                // Returns null when no number is set, so no text is produced; a value of 42 is
                // written as "42".
                return (this.CisloPopisne.HasValue) ? this.CisloPopisne.Value.ToString() : null;
            }

            set
            {
                // Unlike the postal code, spaces are not stripped here, so the text reaches ToInt
                // exactly as given.
                this.CisloPopisne = value.ToInt();
            }
        }

        /// <summary>
        /// Pole pro Adresu - číslo evidenční.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "cisloEvidencni", NullValueHandling = NullValueHandling.Ignore)]
        public int? CisloEvidencni
        {
            get;
            set;
        }

        /// <summary>
        /// Pole pro Adresu - číslo evidenční.
        /// </summary>
        [XmlElement(ElementName = "cisloevidencni")]
        [JsonIgnore]
        public string CisloEvidencniAsString
        {
            get
            {
                return (this.CisloEvidencni.HasValue) ? this.CisloEvidencni.Value.ToString() : null;
            }

            set
            {
                this.CisloEvidencni = value.ToInt();
            }
        }

        /// <summary>
        /// Pole pro Adresu - číslo orientační.
        /// </summary>
        [XmlElement(ElementName = "cisloorientacni")]
        [JsonProperty(PropertyName = "cisloOrientacni", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloOrientacni
        {
            get
            {
                // Kept as text rather than a number, so one property serves XML and JSON alike
                // with no string twin.
                return this._cisloOrientacni.ToJsonValue(true);
            }

            set
            {
                this._cisloOrientacni = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - číslo jiné (mezidomí).
        /// </summary>
        [XmlElement(ElementName = "cislojine")]
        [JsonProperty(PropertyName = "cisloJine", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloJine
        {
            get
            {
                return this._cisloJine.ToJsonValue(true);
            }

            set
            {
                this._cisloJine = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - poštovní schránka.
        /// </summary>
        [XmlElement(ElementName = "pobox")]
        [JsonProperty(PropertyName = "poBox", NullValueHandling = NullValueHandling.Ignore)]
        public string POBox
        {
            get
            {
                return this._poBox.ToJsonValue(true);
            }

            set
            {
                this._poBox = value;
            }
        }

        /// <summary>
        /// Pole pro Adresu - fyzický popis.
        /// </summary>
        [XmlElement(ElementName = "popis")]
        [JsonProperty(PropertyName = "popis", NullValueHandling = NullValueHandling.Ignore)]
        public string Popis
        {
            get
            {
                return this._popis.ToJsonValue(true);
            }

            set
            {
                this._popis = value;
            }
        }
    }
}
