/*
 * Abstract base for a from/to date pair. Each date is stored once as a nullable DateTime and
 * exposed two ways: JSON reads and writes it as "datumOd"/"datumDo" through DateTimeConverter and
 * skips it when null, while XML uses the string twins over the same value. Setting either view
 * changes the other.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Datum rozahu
    /// </summary>
    [Serializable]
    public abstract class DTO_Common_DateRange
    {
        /// <summary>
        /// Datum od
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumOd", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; }

        /// <summary>
        /// Datum od
        /// </summary>
        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        public string DatumOdAsString
        {
            // Writes only the day part, so any time of day is dropped. A null date gives null, and
            // XML then leaves the element out.
            get => DatumOd?.ToString("yyyy-MM-dd");
            // Parsing is left to TryToDateTime, and its result is stored as is.
            set => DatumOd = value.TryToDateTime();
        }

        /// <summary>
        /// Datum do
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumDo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumDo { get; set; }

        /// <summary>
        /// Datum do
        /// </summary>
        [XmlElement(ElementName = "datumdo")]
        [JsonIgnore]
        public string DatumDoAsString
        {
            get => DatumDo?.ToString("yyyy-MM-dd");
            set => DatumDo = value.TryToDateTime();
        }
    }
}
