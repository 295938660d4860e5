/*
 * Data part of an intro-screen request: the requester's ais, user id, sap id, specialty and postal
 * code, the folder of the advert store, and the day the screen is shown for. XML names are
 * lowercase under a "data" root and JSON names are camelCase. Some members exist in only one of
 * the two forms. The day is held as a nullable DateTime and offered to both serializers as text
 * through DisplayedAt.
 */
using valvivex.lib.Adel;
using VALVIVEX.Tools.Helpers;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [ComVisible(false)]
    [Guid("9A355340-AD8E-4184-8835-4687446BD602")]
    [XmlRoot(ElementName = "data")]
    public class IntroScreenData : IAdelIntroScreenData, IDisposable
    {

        #region "Protokolování rozhraní"

        /// <summary>
        /// Označení rozhraní.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(IntroScreenData).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(IntroScreenData)}", "1");

        #endregion

        [XmlElement(ElementName = "ais")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "ais")]
        public string Ais { get; set; }

        [XmlElement(ElementName = "userid")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// In XML the sap id is read from "corporateaccountsapid", while JSON names it "sapId".
        /// </summary>
        [XmlElement(ElementName = "corporateaccountsapid")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "sapId")]
        public int? SapId { get; set; } = null;

        /// <summary>
        /// Read-only copy of SapId. Having no setter, it is skipped by XmlSerializer, and JSON
        /// ignores it.
        /// </summary>
        [XmlElement(ElementName = "sapid")]
        [Newtonsoft.Json.JsonIgnore]
        public int? sapId { get { return this.SapId; } }

        [XmlElement(ElementName = "specialtycode")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "specialtyCode")]
        public string SpecialtyCode { get; set; }

        [XmlElement(ElementName = "postalcode")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "postalCode")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string PostalCode { get; set; }

        /// <summary>
        /// Read from the request XML; IntroScreen.Lottery opens its AdvertFactory on this folder.
        /// It is left out of JSON.
        /// </summary>
        [XmlElement(ElementName = "advertdbfolder")]
        [Newtonsoft.Json.JsonIgnore]
        public string AdvertDbFolder { get; set; }

        /// <summary>
        /// Not part of the XML. IntroScreen.OdesliStatistiku fills it from the chosen campaign, and
        /// JSON writes it as "daId".
        /// </summary>
        [XmlIgnore]
        [Newtonsoft.Json.JsonProperty(PropertyName = "daId")]
        public string CampaignId { get; set; }

        /// <summary>
        /// Datum ukladany ve formatu "yyyy-MM-ddTHH:mm:ss".
        /// </summary>
        [XmlElement(ElementName = "displayedforday")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "displayedAt")]
        public string DisplayedAt
        {
            // With no day set, the getter returns the current local time, so serializing always
            // emits a value.
            get { return (DisplayedForDay.HasValue) ? XmlConvert.ToString((DateTime)DisplayedForDay, "yyyy-MM-ddTHH:mm:ss") : XmlConvert.ToString(DateTime.Now, "yyyy-MM-ddTHH:mm:ss"); }
            // An empty string clears the day; other text is parsed by XmlConvert, which throws on
            // a malformed value.
            set { DisplayedForDay = (!string.IsNullOrEmpty(value)) ? (DateTime?)XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified) : null; }
        }

        [XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public DateTime? DisplayedForDay { get; set; } = null;

        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[valvivex.tools.adel.{ssIntf.DisplayName}]|{DateTime.Now:o}|{"-Dispose()"}");
        }
    }
}
