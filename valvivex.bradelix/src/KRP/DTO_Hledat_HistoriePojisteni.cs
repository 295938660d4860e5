/*
 * Carries a search request made of a date and a RID, readable from XML or JSON. JSON binds Datum
 * directly through DateConverter. XML skips Datum and goes through DatumAsString, which formats
 * and parses the same value, so both formats share one stored date.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    [System.Xml.Serialization.XmlRoot(ElementName = "data")]
    public class DTO_Hledat_HistoriePojisteni
    {
        [System.Xml.Serialization.XmlIgnore]
        [JsonProperty(PropertyName = "datum", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? Datum { get; set; }
        [ComVisible(false)]
        [System.Xml.Serialization.XmlElement(ElementName = "datum")]
        [JsonIgnore]
        public string DatumAsString
        {
            // Writes the date part only, so any time of day is dropped: a value at 14:30 is
            // written as just yyyy-MM-dd.
            get => (Datum != null) ? ((DateTime)Datum).ToString("yyyy-MM-dd") : null;
            set
            {
                // A null or unparseable string sets Datum to null instead of throwing, so a bad
                // XML date simply leaves the date unset.
                if (DateTime.TryParse(value, out DateTime tDatum))
                    Datum = tDatum;
                else
                    Datum = null;
            }
        }
        [System.Xml.Serialization.XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get; set; }
    }//class
}// namespace
