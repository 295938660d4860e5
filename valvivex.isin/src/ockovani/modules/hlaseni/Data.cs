/*
 * Holds one coded entry of a hospitalization state list, a code string with an optional boolean
 * state. JSON omits stav while it is null, and Clear returns both to their initial values so an
 * instance can be refilled.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("7277ED89-5FAD-474B-94D2-60FA6926B728")]
    [XmlRoot(ElementName = "data")]
    public class Data
    {
        public void Clear()
        {
            this.Kod = "";
            this.Stav = null;
        }
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod")]
        public string Kod { get; set; } = "";

        [XmlElement(ElementName = "stav")]
        [JsonProperty(PropertyName = "stav", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Stav { get; set; }
    }
}
