/*
 * Shared base for searches by Jmeno, Prijmeni and DatumNarozeni. The date is a nullable DateTime
 * that JSON handles through DateConverter, while XML uses DatumNarozeniString, which formats and
 * parses it as text.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRZP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Pracovnik
    {
        [XmlIgnore()]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(valvivex.bradelix.DateConverter))]
        public DateTime? DatumNarozeni { get; set; }

        [XmlElement(ElementName = "datumnarozeni")]
        [JsonIgnore()]
        public String DatumNarozeniString
        {
            get
            {
                // No value gives null, which XmlSerializer leaves out. A set value is written as
                // year-month-day with no time part, so a value at 14:30 loses the 14:30.
                return DatumNarozeni == null ? null : DatumNarozeni.Value.ToString("yyyy-MM-dd");
            }

            set
            {
                DateTime? dValue;
                DateTime dResult;

                // Null stays null. Text that DateTime.TryParse rejects under the current culture
                // also becomes null instead of throwing, so a bad date clears the field.
                dValue = (value == null)
                    ? null
                    : (DateTime.TryParse(value, out dResult) ? new DateTime?(dResult) : new DateTime?());

                DatumNarozeni = dValue;
            }

        }
        [XmlElement(ElementName = "jmeno")]
        [JsonProperty(PropertyName = "jmeno", NullValueHandling = NullValueHandling.Ignore)]
        public string Jmeno { get; set; }

        [XmlElement(ElementName = "prijmeni")]
        [JsonProperty(PropertyName = "prijmeni", NullValueHandling = NullValueHandling.Ignore)]
        public string Prijmeni { get; set; }
    }
}
