using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningProstatyUrologicke_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        // Výsledek klinického vyšetření
        [XmlElement(ElementName = "vysledekklinickehovysetreni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "vysledekKlinickehoVysetreni")]
        public DTO_Common_PolozkaCiselniku VysledekKlinickehoVysetreni { get; set; }

        // Hladina PSA v μg/l
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "hladinaPsaUgL")]
        public double? HladinaPsaUgL { get; set; }

        /// <summary>
        /// Only XML uses this twin. It writes and reads the same backing value that JSON sends as a
        /// number.
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "hladinapsaugl")]
        public string HladinaPsaUgLAsString
        {
            // "R" keeps every significant digit and a dot separator. For example, 4.25 becomes
            // "4.25" and 0.1 stays "0.1", not a rounded or comma form.
            get { return HladinaPsaUgL?.ToString("R", CultureInfo.InvariantCulture); }
            set { HladinaPsaUgL = value.ToDouble(); }
        }

        // Objem prostaty v mililitrech
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "objemProstatyMl")]
        public double? ObjemProstatyMl { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "objemprostatyml")]
        public string ObjemProstatyMlAsString
        {
            // Same round-trip formatting as the PSA level. A prostate volume of 35.5 ml is written
            // as "35.5".
            get { return ObjemProstatyMl?.ToString("R", CultureInfo.InvariantCulture); }
            set { ObjemProstatyMl = value.ToDouble(); }
        }

        // PSA denzita
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "psaDenzita")]
        public double? PsaDenzita { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "psadenzita")]
        public string PsaDenzitaAsString
        {
            get { return PsaDenzita?.ToString("R", CultureInfo.InvariantCulture); }
            set { PsaDenzita = value.ToDouble(); }
        }

        // PSA velocity
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "psaVelocity")]
        public double? PsaVelocity { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "psavelocity")]
        public string PsaVelocityAsString
        {
            get { return PsaVelocity?.ToString("R", CultureInfo.InvariantCulture); }
            set { PsaVelocity = value.ToDouble(); }
        }

        // Další vyšetření
        [XmlElement(ElementName = "dalsivysetreni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "dalsiVysetreni")]
        public DTO_Common_PolozkaCiselniku DalsiVysetreni { get; set; }
    }
}
