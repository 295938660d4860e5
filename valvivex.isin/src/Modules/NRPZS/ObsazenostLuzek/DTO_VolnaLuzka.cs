/*
 * Holds one free-bed report, which ComObsazenostLuzek.VolnaLuzkaStr reads from XML and posts as
 * JSON via JObject.FromObject. The XML element names are all lowercase because incoming tags are
 * lowercased before deserialization, so a name with capitals would never match; the JSON names are
 * camelCase.
 */
using valvivex.isin.Tools.dll;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.Modules.NRPZS.ObsazenostLuzek
{
    /// <summary>
    /// The root element must be data, and with the handlers set in VolnaLuzkaStr any unknown
    /// element or attribute aborts deserialization with an exception.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_VolnaLuzka
    {
        /// <summary>
        /// Ico, Pcz and Pcdp are written to the JSON even when null, so a missing element is sent
        /// as an explicit null rather than dropped.
        /// </summary>
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Include)]
        public string Ico { get; set; }

        [XmlElement(ElementName = "pcz")]
        [JsonProperty(PropertyName = "pcz", NullValueHandling = NullValueHandling.Include)]
        public string Pcz { get; set; }

        [XmlElement(ElementName = "pcdp")]
        [JsonProperty(PropertyName = "pcdp", NullValueHandling = NullValueHandling.Include)]
        public string Pcdp { get; set; }

        /// <summary>
        /// For these value types a missing element leaves the default (DateTime.MinValue here, 0
        /// for both counts), and NullValueHandling has no effect on them.
        /// </summary>
        [XmlElement(ElementName = "datumhlaseni", DataType = "dateTime")]
        [JsonProperty(PropertyName = "datumHlaseni", NullValueHandling = NullValueHandling.Include)]
        public DateTime DatumHlaseni { get; set; }

        /// <summary>
        /// The four code fields are left out of the JSON entirely when their element was absent.
        /// </summary>
        [XmlElement(ElementName = "kodoborpece")]
        [JsonProperty(PropertyName = "kodOborPece", NullValueHandling = NullValueHandling.Ignore)]
        public string KodOborPece { get; set; }

        [XmlElement(ElementName = "kodformapece")]
        [JsonProperty(PropertyName = "kodFormaPece", NullValueHandling = NullValueHandling.Ignore)]
        public string KodFormaPece { get; set; }

        [XmlElement(ElementName = "kodvybaveni")]
        [JsonProperty(PropertyName = "kodVybaveni", NullValueHandling = NullValueHandling.Ignore)]
        public string KodVybaveni { get; set; }

        [XmlElement(ElementName = "kodskupinapacientu")]
        [JsonProperty(PropertyName = "kodSkupinaPacientu", NullValueHandling = NullValueHandling.Ignore)]
        public string KodSkupinaPacientu { get; set; }

        [XmlElement(ElementName = "pocetvolnychluzek", DataType = "int")]
        [JsonProperty(PropertyName = "pocetVolnychLuzek", NullValueHandling = NullValueHandling.Include)]
        public int PocetVolnychLuzek { get; set; }

        [XmlElement(ElementName = "celkovypocetluzek", DataType = "int")]
        [JsonProperty(PropertyName = "celkovyPocetLuzek", NullValueHandling = NullValueHandling.Include)]
        public int CelkovyPocetLuzek { get; set; }
    }
}
