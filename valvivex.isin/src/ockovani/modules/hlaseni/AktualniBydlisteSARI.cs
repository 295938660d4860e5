/*
 * Adds four optional address strings to the inherited residence record. Each is written under an
 * all-lower-case XML element name and a camel-case JSON name, and is left out of the JSON when
 * null.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [ComVisible(false)]
    [Guid("4C25C3C0-26A9-4CF8-B0D6-2E3470FB003A")]
    public class AktualniBydlisteSARI : AktualniBydliste
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ulice")]
        [JsonProperty(PropertyName = "ulice", NullValueHandling = NullValueHandling.Ignore)]
        public string Ulice { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "cislodomu")]
        [JsonProperty(PropertyName = "cisloDomu", NullValueHandling = NullValueHandling.Ignore)]
        public string CisloDomu { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "psc")]
        [JsonProperty(PropertyName = "psc", NullValueHandling = NullValueHandling.Ignore)]
        public string PSC { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ruianadresnimisto")]
        [JsonProperty(PropertyName = "ruianAdresniMisto", NullValueHandling = NullValueHandling.Ignore)]
        public string RuianAdresniMisto { get; set; }

        /// <summary>
        /// Because new hides the inherited Clear rather than overriding it, a call made through an
        /// AktualniBydliste reference runs only the base version and leaves these four fields set.
        /// </summary>
        public new void Clear()
        {
            // Resets the inherited fields first, then these.
            base.Clear();
            Ulice = null;
            CisloDomu = null;
            PSC = null;
            RuianAdresniMisto = null;
        }
    }
}
