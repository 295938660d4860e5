/*
 * The participation fields shared by create and update requests: the KRZP ID, the patient entry
 * date, the participation type code and a self-payer flag. XML carries the date as "yyyy-MM-dd"
 * text through a string twin. JSON sends the typed date through DateConverter.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public abstract class DTO_SZZ_ScreeningUcast_Zaznam : DTO_SZZ_ScreeningUcast_Ident
    {
        private string _krzpId;

        // KRZP ID
        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "krzpId")]
        public string KrzpId
        {
            // The getter returns the stored value passed through ToJsonValue with forced quotes,
            // the same conversion used for Id and Verze.
            get { return _krzpId.ToJsonValue(forceQuotes: true); }
            set { _krzpId = value; }
        }

        // Datum zadání pacienta
        [XmlIgnore]
        [JsonConverterAttribute(typeof(DateConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "datumZadani")]
        public DateTime? DatumZadani { get; set; }

        /// <summary>
        /// Only XML uses this twin. Unlike the numeric twins, it parses with TryToDateTime.
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "datumzadani")]
        public string DatumZadaniAsString
        {
            // The time of day is dropped, and only year, month and day are written.
            get { return DatumZadani?.ToString("yyyy-MM-dd"); }
            // Every assignment replaces DatumZadani with the TryToDateTime result.
            set { DatumZadani = value.TryToDateTime(); }
        }

        // Kód typu účasti
        [XmlElement(ElementName = "ucast")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "ucast")]
        public DTO_Common_PolozkaCiselniku Ucast { get; set; }

        // Samoplátce
        [XmlElement(ElementName = "samoplatce")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "samoplatce")]
        public bool? Samoplatce { get; set; }
    }
}
