/*
 * Holds an identifier list, two dates and one field-backed string. Each date is a JSON-only
 * nullable DateTime formatted by DateTimeConverter, with an XML-only string twin that converts to
 * and from the same property.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    [Obsolete("Nepoužívané - struktura API eŽádanky v1. Určeno k odstranění.")]
    public class DTO_Zadanka_DetailObjednavky
    {
        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Zadanka_Identifikator> IdList { get; set; }
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumACas", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumCas { get; set; }
        /// <summary>
        /// The XML format here is yyyy-MM-ddTHH:mm:ss rather than "o", so fractional seconds and
        /// any Z or offset are dropped. A value at 10:15:30.250 is written ending in T10:15:30, and
        /// reading it back loses the 250 ms.
        /// </summary>
        [XmlElement(ElementName = "datumacas")]
        [JsonIgnore]
        public string DatumCasAsString
        {
            get { return DatumCas?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { DatumCas = value.TryToDateTime(); }
        }
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumPozadovanehoProvedeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumPozadovanehoProvedeni { get; set; }
        /// <summary>
        /// Same format and the same loss of precision as DatumCasAsString.
        /// </summary>
        [XmlElement(ElementName = "datumpozadovanehoprovedeni")]
        [JsonIgnore]
        public string DatumPozadovanehoProvedeniAsString
        {
            get { return DatumPozadovanehoProvedeni?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { DatumPozadovanehoProvedeni = value.TryToDateTime(); }
        }
        [XmlElement(ElementName = "textobjednavky")]
        [JsonProperty(PropertyName = "textObjednavky", NullValueHandling = NullValueHandling.Ignore)]
        public string TextObjednavky
        {
            get { return _textObjednavky.ToJsonValue(true); }
            set { _textObjednavky = value; }
        }
        private string _textObjednavky;
    }
}
