/*
 * Holds the Toks screening result as a code-list item plus an optional numeric level. JSON reads
 * and writes the typed properties directly, while XML skips the double and goes through a string
 * shadow property instead.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_SZZ_ScreeningToks
    {
        [XmlElement(ElementName = "vysledektoks")]
        [JsonProperty(PropertyName = "vysledekToks", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku VysledekToks { get; set; }


        [XmlIgnore()]
        [JsonProperty(PropertyName = "hladinaToksUgG", NullValueHandling = NullValueHandling.Ignore)]
        public double? HladinaToks { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "hladinatoksugg")]
        [JsonIgnore]
        public string HladinaToksAsString
        {
            get
            {
                // Invariant culture keeps a dot as the decimal separator whatever the thread
                // culture, so 12.5 becomes "12.5" and never "12,5"; a null level yields null, and
                // XmlSerializer then leaves the element out.
                return HladinaToks?.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                HladinaToks = ConvertExtensions.ToDouble(value);
            }
        }
    }
}
