/*
 * XML and JSON serialization shapes for billed items: PatientBill has an integer quantity and
 * PatientZUM a fractional one. Both default quantity to 1 and omit a null timestamp.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace VALVIVEX.Tools.ADEL
{
    [ComVisible(false)]
    [XmlRoot("bills")]
    public class PatientBill
    {
        [XmlElement("code")]
        [JsonProperty("code")]
        public string Code { get; set; }
        [XmlElement("quantity")]
        [JsonProperty("quantity")]
        public int Quantity { get; set; } = 1;

        [XmlElement("timestamp")]
        [JsonProperty("timestamp")]
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// XmlSerializer and Json.NET both call ShouldSerializeTimestamp by name. Obsolete with
        /// error true blocks direct calls in code, while reflection still reaches the method.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp()
        {
            return Timestamp.HasValue;
        }
    }

    [ComVisible(false)]
    public class PatientZUM
    {
        [XmlElement("code")]
        [JsonProperty("code")]
        public string Code { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("quantity")]
        [JsonIgnore]
        public string _quantity
        {
            get { return Quantity.ToString("G"); }
            set
            {
                var separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                Quantity = Convert.ToDouble(value.Replace(".", separator).Replace(",", separator));
            }
        }

        [XmlIgnore]
        [JsonProperty("quantity")]
        public double Quantity { get; set; } = 1;

        [XmlElement("timestamp")]
        [JsonProperty("timestamp")]
        public DateTime? Timestamp { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("For XML serialization purposes. Do not use.", true)]
        public bool ShouldSerializeTimestamp()
        {
            return Timestamp.HasValue;
        }
    }
}
