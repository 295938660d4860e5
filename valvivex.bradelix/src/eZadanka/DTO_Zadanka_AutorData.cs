/*
 * Holds four field-backed strings that pass through ToJsonValue(true) on read, one plain string
 * and a date. The date is JSON-only and is mirrored for XML by a string twin that converts to and
 * from the same property.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    [Serializable, ComVisible(false)]
    public class DTO_Zadanka_AutorData
    {
        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno
        {
            get { return _jmeno.ToJsonValue(true); }
            set { _jmeno = value; }
        }
        private string _jmeno;
        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni
        {
            get { return _prijmeni.ToJsonValue(true); }
            set { _prijmeni = value; }
        }
        private string _prijmeni;
        [XmlElement(ElementName = "titulpred")]
        [JsonProperty(PropertyName = "titulPred", NullValueHandling = NullValueHandling.Ignore)]
        public string TitulPred
        {
            get { return _titulPred.ToJsonValue(true); }
            set { _titulPred = value; }
        }
        private string _titulPred;
        [XmlElement(ElementName = "titulza")]
        [JsonProperty(PropertyName = "titulZa", NullValueHandling = NullValueHandling.Ignore)]
        public string TitulZa
        {
            get { return _titulZa.ToJsonValue(true); }
            set { _titulZa = value; }
        }
        private string _titulZa;
        /// <summary>
        /// Unlike the four strings above, Krzpid is an auto-property: it is not passed through
        /// ToJsonValue, and Include writes an explicit JSON null when it is unset.
        /// </summary>
        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(PropertyName = "krzpId", NullValueHandling = NullValueHandling.Include)]
        public string Krzpid { get; set; }
        /// <summary>
        /// JSON formatting of this date comes from DateConverter rather than the DateTimeConverter
        /// used by the other classes.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? Date { get; set; }
        /// <summary>
        /// The getter writes only yyyy-MM-dd, so a time of day on Date is lost in XML; for example,
        /// a value at 14:30 is written with its date alone. The setter replaces Date with the
        /// result of TryToDateTime.
        /// </summary>
        [XmlElement(ElementName = "datumnarozeni")]
        [JsonIgnore]
        public string DateString
        {
            get { return Date?.ToString("yyyy-MM-dd"); }
            set { Date = value.TryToDateTime(); }
        }
    }
}
