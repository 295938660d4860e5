/*
 * Extends DTO_SZZ_ScreeningZaznam with colonoscopy findings that serialize to JSON through
 * Newtonsoft attributes and to XML through XmlSerializer attributes, using camel-case JSON names
 * and lower-case XML names. Code-list items go to both formats unchanged, and JSON drops any null
 * member. Free text is stored raw and handed out through ToJsonValue(true). Each number or yes/no
 * value is kept once in a nullable property that JSON uses, while XML sees only a string twin that
 * converts to and from it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    public class DTO_SZZ_ScreeningKoloskopie_Zaznam : DTO_SZZ_ScreeningZaznam
    {
        /// <summary>
        /// Typ koloskopie
        /// </summary>
        [XmlElement(ElementName = "typkoloskopie")]
        [JsonProperty(PropertyName = "typKoloskopie", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku TypKoloskopie { get; set; }

        /// <summary>
        /// Kompletnost koloskopie
        /// </summary>
        [XmlElement(ElementName = "kompletnostkoloskopie")]
        [JsonProperty(PropertyName = "kompletnostKoloskopie", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku KompletnostKoloskopie { get; set; }

        /// <summary>
        /// Výsledek BBPS (Boston Bowel Preparation Scale)
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vysledekBbps", NullValueHandling = NullValueHandling.Ignore)]
        public int? VysledekBbps { get; set; }

        /// <summary>
        /// Výsledek BBPS (Boston Bowel Preparation Scale)
        /// </summary>
        [XmlElement(ElementName = "vysledekbbps")]
        [JsonIgnore]
        public string VysledekBbpsAsString
        {
            // Returns null when VysledekBbps is null, and XmlSerializer leaves a null string
            // element out, so an unset score writes no vysledekbbps element, while 7 is written as
            // "7".
            get { return VysledekBbps?.ToString(); }
            // Parsing goes through the ToInt helper, and its result lands in VysledekBbps, which
            // is the value JSON sees.
            set { VysledekBbps = value.ToInt(); }
        }

        /// <summary>
        /// Byl nález normální?
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "normalniNalez", NullValueHandling = NullValueHandling.Ignore)]
        public bool? NormalniNalez { get; set; }

        /// <summary>
        /// Byl nález normální?
        /// </summary>
        [XmlElement(ElementName = "normalninalez")]
        [JsonIgnore]
        public string NormalniNalezAsString
        {
            // bool.ToString gives "True" or "False"; ToLower turns these into "true" and "false",
            // the form XML booleans use.
            get { return NormalniNalez?.ToString()?.ToLower(); }
            // Read back through the ToBool helper into NormalniNalez, so XML and JSON share one
            // stored value.
            set { NormalniNalez = value.ToBool(); }
        }

        /// <summary>
        /// Patologický nález
        /// </summary>
        [XmlElement(ElementName = "patologienalez")]
        [JsonProperty(PropertyName = "patologieNalez", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku PatologieNalez { get; set; }

        /// <summary>
        /// Holds the text exactly as set; the public getter passes it through ToJsonValue(true) on
        /// every read.
        /// </summary>
        private string _patologieNalezJine;
        /// <summary>
        /// Patologický nález - jiná forma
        /// </summary>
        [XmlElement(ElementName = "patologienalezjine")]
        [JsonProperty(PropertyName = "patologieNalezJine", NullValueHandling = NullValueHandling.Ignore)]
        public string PatologieNalezJine
        {
            // Both JSON and XML serialization read this getter, so each format writes the
            // converted text rather than the stored text.
            get { return _patologieNalezJine.ToJsonValue(true); }
            set { _patologieNalezJine = value; }
        }

        /// <summary>
        /// Počet adenomů a pilovitých lézí
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "pocetAdenomuAPilovitychLezi", NullValueHandling = NullValueHandling.Ignore)]
        public int? PocetAdenomuAPilovitychLezi { get; set; }

        /// <summary>
        /// Počet adenomů a pilovitých lézí
        /// </summary>
        [XmlElement(ElementName = "pocetadenomuapilovitychlezi")]
        [JsonIgnore]
        public string PocetAdenomuAPilovitychLeziAsString
        {
            // Same null-omitting pattern as VysledekBbpsAsString: a count of 3 becomes "3", and no
            // count means no element.
            get { return PocetAdenomuAPilovitychLezi?.ToString(); }
            set { PocetAdenomuAPilovitychLezi = value.ToInt(); }
        }

        /// <summary>
        /// Závěr
        /// </summary>
        [XmlElement(ElementName = "zaver")]
        [JsonProperty(PropertyName = "zaver", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Zaver { get; set; }

        /// <summary>
        /// Stored raw and converted on read, like _patologieNalezJine.
        /// </summary>
        private string _zaverJiny;
        /// <summary>
        /// Závěr - jiná forma
        /// </summary>
        [XmlElement(ElementName = "zaverjiny")]
        [JsonProperty(PropertyName = "zaverJiny", NullValueHandling = NullValueHandling.Ignore)]
        public string ZaverJiny
        {
            get { return _zaverJiny.ToJsonValue(true); }
            set { _zaverJiny = value; }
        }
    }
}
