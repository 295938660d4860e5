/*
 * Maps an intro_screen XML element to objects for XmlSerializer. The element carries banner link
 * and campaign id attributes, an optional valid child with a date range, and repeated ais,
 * specialtycode and specificValidDates children. The nullable dates are hidden from the serializer
 * and travel through string attribute properties that format and parse them.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable]
    [ComVisible(false)]
    public class IntroScreenXmlValid
    {
        [XmlIgnore]
        public DateTime? From { get; set; }
        [XmlIgnore]
        public DateTime? To { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute(AttributeName = "from")]
        public string XML_FromValue
        {
            // Writes only the date part in yyyy-MM-dd form, so any time of day is dropped; a null
            // From yields a null string and no attribute is written.
            get { return From.HasValue ? XmlConvert.ToString(From.Value, "yyyy-MM-dd") : null; }
            // A missing or empty attribute gives null; otherwise the value is parsed with
            // Unspecified kind, so no time zone conversion is applied.
            set { From = string.IsNullOrEmpty(value) ? null : (DateTime?)XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlAttribute(AttributeName = "to")]
        public string XML_ToValue
        {
            get { return To.HasValue ? XmlConvert.ToString(To.Value, "yyyy-MM-dd") : null; }
            set { To = string.IsNullOrEmpty(value) ? null : (DateTime?)XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified); }
        }
    }

    [Serializable]
    [XmlRoot(ElementName = "intro_screen")]
    [ComVisible(false)]
    public class IntroScreenXmlItem
    {
        [XmlAttribute(AttributeName = "bannerLink")]
        public string BannerLink { get; set; }

        [XmlAttribute(AttributeName = "campaignId")]
        public string CampaignId { get; set; }

        /// <summary>
        /// Reads and writes the same CampaignId, so either attribute name in the input fills
        /// CampaignId, and serialization writes both attributes with the same value.
        /// </summary>
        [XmlAttribute(AttributeName = "daId")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string daId { get { return CampaignId; } set { CampaignId = value; } }

        [XmlElement(ElementName = "valid")]
        public IntroScreenXmlValid Valid { get; set; }

        [XmlElement(ElementName = "ais")]
        public IntroScreenXmlAis[] Ais { get; set; }

        [XmlElement(ElementName = "specialtycode")]
        public IntroScreenXmlOdb[] Odbornosti { get; set; }

        [XmlElement(ElementName = "specificValidDates")]
        public IntroScreenXmlDates[] Datumy { get; set; }
    }
}
