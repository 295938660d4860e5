using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Record data for the initial PSA screening. The nullable value carries the JSON form and its
    /// string twin carries the XML form, so each format sees exactly one of the pair.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningProstatyVstupniPsa_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        /// <summary>
        /// Hladina PSA
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "hladinaPsaUgL", NullValueHandling = NullValueHandling.Ignore)]
        public double? HladinaPsaUgL { get; set; }

        /// <summary>
        /// Hladina PSA
        /// </summary>
        [XmlElement(ElementName = "hladinapsaugl")]
        [JsonIgnore]
        public string HladinaPsaUgLAsString
        {
            // "R" keeps the full round-trip value, so 4.567 is written as "4.567" and 4.0 as "4". The
            // invariant culture is passed, so the decimal separator is always a dot.
            get { return HladinaPsaUgL?.ToString("R", CultureInfo.InvariantCulture); }
            set { HladinaPsaUgL = value.ToDouble(); }
        }
    }
}
