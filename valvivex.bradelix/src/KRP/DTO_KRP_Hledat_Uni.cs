/*
 * Extends the common person fields with StatniObcanstvi, an address and a HledatPredchoziPrijmeni
 * flag. The nested DTO_Common_Adresa is serialized by its own attributes. The flag is a bool for
 * JSON and is mirrored as lower-case text for XML.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_Uni : DTO_Common_Osoba
    {
        private string _statniObcanstvi;

        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get => _statniObcanstvi.ToJsonValue(); set => _statniObcanstvi = value; }

        /// <summary>
        /// The same address appears as &lt;adresa&gt; in XML but as "adresaPobytu" in JSON.
        /// </summary>
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_Adresa Adresa { get; set; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "hledatPredchoziPrijmeni")]
        public bool HledatPredchoziPrijmeni { get; set; }

        /// <summary>
        /// Writes "true" or "false", because ToString gives "True" and ToLower fixes the case.
        /// ToBool turns incoming text back into the flag.
        /// </summary>
        [XmlElement(ElementName = "hledatpredchoziprijmeni")]
        [JsonIgnore]
        public string HledatPredchoziPrijmeniAsString { get => HledatPredchoziPrijmeni.ToString().ToLower(); set => HledatPredchoziPrijmeni = value.ToBool(); }
    }
}
