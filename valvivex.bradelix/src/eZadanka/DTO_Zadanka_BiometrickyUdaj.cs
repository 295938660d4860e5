/*
 * A code, a numeric value and a date, with separate XML and JSON names. Kod and Hodnota are
 * written to JSON even when null, while the date is written only when set. The type is marked
 * Obsolete.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [Serializable]
    [ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_BiometrickyUdaj
    {
        private string _kod;
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod", NullValueHandling = NullValueHandling.Include)]
        public string Kod
        {
            // Reads go through ToJsonValue(true), so both serializers and direct callers get that
            // helper's result rather than the stored value. The setter stores its input unchanged.
            get { return this._kod.ToJsonValue(true); }
            set { this._kod = value; }
        }

        [XmlElement(ElementName = "hodnota")]
        [JsonProperty(PropertyName = "hodnota", NullValueHandling = NullValueHandling.Include)]
        public decimal? Hodnota { get; set; }

        /// <summary>
        /// The typed date is hidden from XML and carried there by DatumAsString, while JSON sees
        /// only this property. No custom converter is attached, so Newtonsoft's default date
        /// handling applies.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datum", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Datum { get; set; }
        [XmlElement(ElementName = "datum")]
        [JsonIgnore]
        public string DatumAsString
        {
            // Formats as year-month-day with no time part. A missing date yields null, so
            // XmlSerializer leaves the datum element out.
            get { return this.Datum?.ToString("yyyy-MM-dd"); }
            // Parsing is left to TryToDateTime, and the result lands in Datum, so both formats
            // share one stored value.
            set { this.Datum = value.TryToDateTime(); }
        }
    }
}
