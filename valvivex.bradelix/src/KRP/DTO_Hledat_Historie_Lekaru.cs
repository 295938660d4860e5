/*
 * Holds a date and a RID for a search request. Datum is the value JSON uses, converted by
 * DateConverter. XML ignores it and reads and writes the same value as text through DatumAsString,
 * so the two formats never keep separate copies.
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
    public class DTO_Hledat_Historie_Lekaru
    {
        [System.Xml.Serialization.XmlIgnore]
        [JsonProperty(PropertyName = "datum", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? Datum { get; set; }
        /// <summary>
        /// XML konverzni fce
        /// </summary>
        [ComVisible(false)]
        [System.Xml.Serialization.XmlElement(ElementName = "datum")]
        [JsonIgnore]
        public string DatumAsString
        {
            // The yyyy-MM-dd format keeps only the date; hours and minutes are lost when this is
            // written to XML.
            get => (Datum != null) ? ((DateTime)Datum).ToString("yyyy-MM-dd") : null;
            set
            {
                // TryParse failing, or a null input, clears Datum rather than raising an error, so
                // XML reading continues with no date.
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
