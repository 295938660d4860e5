/*
 * The shared record for pulmonological lung screening, used by both the create and the update
 * requests. Typed nullable properties go to JSON, where nulls are omitted. Each typed value also
 * has a matching AsString property that is the only form used in XML, so numbers and booleans are
 * read and written as text there. Code-list items are used in both formats directly.
 */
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
    public class DTO_SZZ_ScreeningPlicPneumologicke_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        // Kouření
        [XmlElement(ElementName = "koureni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "koureni")]
        public DTO_Common_PolozkaCiselniku Koureni { get; set; }

        // Počet let od zanechání kouření
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "pocetLetZanechaniKoureni")]
        public double? PocetLetZanechaniKoureni { get; set; }

        /// <summary>
        /// Only XML uses this string twin; JSON ignores it. The getter formats with "0.##" in
        /// invariant culture, so 2.5 becomes "2.5", 3.456 becomes "3.46" and 4.0 becomes "4".
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "pocetletzanechanikoureni")]
        public string PocetLetZanechaniKoureniAsString
        {
            get { return PocetLetZanechaniKoureni?.ToString("0.##", CultureInfo.InvariantCulture); }
            set { PocetLetZanechaniKoureni = value.ToDouble(); }
        }

        // Počet let od zahájení kouření
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "pocetLetKoureni")]
        public int? PocetLetKoureni { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "pocetletkoureni")]
        public string PocetLetKoureniAsString
        {
            // With no format argument, int.ToString uses the current culture. A null value yields
            // null, so the XML element is omitted.
            get { return PocetLetKoureni?.ToString(); }
            set { PocetLetKoureni = value.ToInt(); }
        }

        // Počet balíčkoroků
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "pocetBalickoroku")]
        public int? PocetBalickoroku { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "pocetbalickoroku")]
        public string PocetBalickorokuAsString
        {
            get { return PocetBalickoroku?.ToString(); }
            // Parsing goes through the ToInt helper, so the typed value and its XML text share one
            // field.
            set { PocetBalickoroku = value.ToInt(); }
        }

        // Výsledek fyzikálního vyšetření
        [XmlElement(ElementName = "vysledekfyzikalnihovysetreni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "vysledekFyzikalnihoVysetreni")]
        public DTO_Common_PolozkaCiselniku VysledekFyzikalnihoVysetreni { get; set; }

        // Výsledek RTG snímků plic
        [XmlElement(ElementName = "vysledekrtgplic")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "vysledekRtgPlic")]
        public DTO_Common_PolozkaCiselniku VysledekRtgPlic { get; set; }

        // Výsledek funkčního vyšetření
        [XmlElement(ElementName = "vysledekfunkcnihovysetreni")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "vysledekFunkcnihoVysetreni")]
        public DTO_Common_PolozkaCiselniku VysledekFunkcnihoVysetreni { get; set; }

        // Doporučit LDCT
        [XmlIgnore]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "doporucitLdct")]
        public bool? DoporucitLdct { get; set; }

        /// <summary>
        /// Only XML uses this twin. Boolean.ToString gives "True" or "False", and lowercasing turns
        /// these into "true" and "false".
        /// </summary>
        [JsonIgnore]
        [XmlElement(ElementName = "doporucitldct")]
        public string DoporucitLdctAsString
        {
            get { return DoporucitLdct?.ToString().ToLower(); }
            // Setting this replaces DoporucitLdct with whatever the ToBool helper returns for the
            // text.
            set { DoporucitLdct = value.ToBool(); }
        }
    }
}
