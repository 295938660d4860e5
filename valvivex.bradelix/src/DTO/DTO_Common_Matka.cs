/*
 * Mother as a person record: adds a residence address and citizenship to the fields of
 * DTO_Common_Osoba.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Matka.
    /// </summary>
    [Serializable]
    public class DTO_Common_Matka : DTO_Common_Osoba
    {
        /// <summary>
        /// Adresa pobytu rodika.
        /// </summary>
        [XmlElement(ElementName = "adresa")]
        [JsonProperty("adresa")]
        public DTO_Common_Adresa Adresa { get; set; }

        /// <summary>
        /// Returned through ToJsonValue(true) like the base class's strings. JSON names it
        /// "statniObcanstvi" and XML "statniobcanstvi".
        /// </summary>
        private string _statniobcanstvi;
        /// <summary>
        /// Státní občanství.
        /// </summary>
        [XmlElement(ElementName = "statniobcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public string StatniObcanstvi { get => _statniobcanstvi.ToJsonValue(true); set => _statniobcanstvi = value; }
    }
}
