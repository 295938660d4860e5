using valvivex.bradelix.DTO;
namespace valvivex.bradelix.Modules.EZCA2
{
    using valvivex.bradelix.Common;
    using valvivex.bradelix.Helpers;
    using Newtonsoft.Json;
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Dynamická komunikační DTO, pro požadavek EZCA
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_CRL_LIST
    {
        /// <summary>
        /// Pole pro identifikační číslo požadavku
        /// </summary>
        [XmlElement(ElementName = "externiid")]
        [JsonIgnore]
        [QueryProperty(QueryName = "ExterniIdentifikator", ChangeKeyToValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Pole pro kód státu
        /// </summary>
        [XmlElement(ElementName = "stat")]
        [JsonIgnore]
        [QueryProperty(QueryName = "Stat", ChangeKeyToValue = false)]
        public string Stat { get; set; }

        /// <summary>
        /// Pole pro vyhledávání od času modifikace.
        /// Formát "yyyy-MM-ddTHH:mm:ss.ffff"
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; }
        /// <summary>
        /// Pole pro vyhledávání od času modifikace.
        /// Formát "yyyy-MM-ddTHH:mm:ss.ffff"
        /// </summary>
        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        [QueryProperty(QueryName = "DatumOd", ChangeKeyToValue = false)]
        public string DatumOdAsString
        {
            // Four fraction digits, e.g. 2024-03-05 14:07:09.1234567 becomes
            // "2024-03-05T14:07:09.1234"; a null date gives null so the element is left out.
            get { return DatumOd?.ToString("yyyy-MM-ddTHH:mm:ss.ffff"); }
            // Text that does not parse is expected to leave DatumOd null per TryToDateTime, so the
            // date filter is dropped rather than failing.
            set { DatumOd = value.TryToDateTime(); }
        }

        /// <summary>
        /// Pole pro sériové číslo certifikátu
        /// </summary>
        [XmlElement(ElementName = "seriovecislo")]
        [JsonIgnore]
        [QueryProperty(QueryName = "SerioveCislo", ChangeKeyToValue = false)]
        public string SerioveCislo { get; set; }
    }
}
