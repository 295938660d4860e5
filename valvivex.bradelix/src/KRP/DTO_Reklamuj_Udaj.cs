/*
 * Carries a RID, an UlozkaId, an UlozkaRef and a dated record with its description, reasoning,
 * DTO_PolozkyReklamace and DTO_Reklamujici. UlozkaRef and DatumReklamace are hidden from XML. XML
 * instead sees them as strings through companion properties, while JSON carries them directly, the
 * date via DateConverter.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Reklamuj_Udaj
    {
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID { get; set; }

        [XmlElement(ElementName = "ulozkaid")]
        [JsonProperty(PropertyName = "ulozka", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get; set; }

        /// <summary>
        /// Being an int it is never null, so Ignore never drops it, and an unset value is sent as
        /// 0.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public int UlozkaRef { get; set; }
        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore]
        public string UlozkaRefAsString
        {
            get => UlozkaRef.ToString();
            // Parsed through Helper.ToInt with 0 as its second argument, taking .Value of the
            // result. The getter writes plain digits, so 42 goes out as the text 42.
            set => UlozkaRef = Helper.ToInt(value, 0).Value;
        }

        /// <summary>
        /// Datum reklamace
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateConverter))]
        public DateTime DatumReklamace { get; set; }
        /// <summary>
        /// datum ve formatu yyyy-MM-ddTHH:mm:ss.fffZ
        /// </summary>
        [XmlElement(ElementName = "datumreklamace")]
        [JsonIgnore]
        public string DatumReklamaceString
        {
            // The value is converted to UTC before the literal "Z" is added.
            get => DatumReklamace.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            // TryParse turns text ending in Z into local time, and the getter converts it back to
            // UTC, so 12:00:00.000Z comes out unchanged. Text without an offset parses as
            // unspecified, and the getter treats it as local time.
            set
            {
                // The non-nullable date cannot be left empty, so unreadable text raises an
                // exception naming the element, which stops the XML read.
                if (!DateTime.TryParse(value, out DateTime tDatum))
                    throw new Exception("Neplatný formát data v elementu 'datumReklamace'");
                DatumReklamace = tDatum;
            }
        }


        [XmlElement(ElementName = "popisreklamace")]
        [JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public string PopisReklamace { get; set; }
        [XmlElement(ElementName = "zduvodneni")]
        [JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
        public string Zduvodneni { get; set; }
        [XmlElement(ElementName = "polozkyreklamace")]
        [JsonProperty(PropertyName = "polozkyReklamace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_PolozkyReklamace PolozkyReklamace { get; set; }
        [XmlElement(ElementName = "reklamujici")]
        [JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Reklamujici Reklamujici { get; set; }
    }// class DTO_Reklamuj_Udaj : 
}// namespace
