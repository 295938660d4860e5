/*
 * Pair of AifoKod and AgendaKod strings with no XmlRoot attribute, so when serialized on its own
 * its XML root element takes the class name; JSON omits null codes.
 */
using System;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_IFO
    {
        [XmlElement(ElementName = "aifokod")]
        [JsonProperty(PropertyName = "aifoKod", NullValueHandling = NullValueHandling.Ignore)]
        public string AifoKod { get; set; }

        [XmlElement(ElementName = "agendakod")]
        [JsonProperty(PropertyName = "agendaKod", NullValueHandling = NullValueHandling.Ignore)]
        public string AgendaKod { get; set; }

        public DTO_IFO()
        {
        }
    }
}
