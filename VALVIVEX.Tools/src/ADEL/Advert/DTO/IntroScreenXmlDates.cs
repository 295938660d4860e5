/*
 * Holds one date from a "value" element, written as yyyy-MM-dd, so any time part is dropped on
 * output.
 */
using VALVIVEX.Tools.Helpers;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [ComVisible(false)]
    public class IntroScreenXmlDates
    {
        [XmlIgnore]
        public DateTime? Datum { get; set; }

        [XmlElement(ElementName = "value")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string XML_DateValue
        {
            get { return (Datum.HasValue) ? XmlConvert.ToString(Datum.Value, "yyyy-MM-dd") : null; }
            // An empty or missing value leaves Datum null; malformed text makes XmlConvert throw.
            set { Datum = (!string.IsNullOrEmpty(value)) ? (DateTime?)XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified) : null; }
        }
    }
}
