/*
 * Holds Aifo, UlozkaId and an integer UlozkaRef as one request body, written to XML under a "data"
 * root and to JSON. Strings keep their raw value in backing fields and are read back through
 * ToJsonValue. The integer reference has a string twin, so XML and JSON each get their own form of
 * one stored number.
 */
using System;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Hledat_AifoUlozenka
    {
        private string _aifo;
        private string _ulozkaId;

        [XmlElement(ElementName = "aifo")]
        [JsonProperty(PropertyName = "aifo")]
        public string Aifo { get => _aifo.ToJsonValue(); set => _aifo = value; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
        public int UlozkaRef { get; set; }

        [XmlElement(ElementName = "ulozkaid")]
        [JsonProperty(PropertyName = "ulozkaId", NullValueHandling = NullValueHandling.Ignore)]
        public string UlozkaId { get => _ulozkaId.ToJsonValue(); set => _ulozkaId = value; }

        /// <summary>
        /// XML carries UlozkaRef as text. On write the int is formatted, so 42 becomes "42". On
        /// read the text is parsed through ToInt(0).Value.
        /// </summary>
        [XmlElement(ElementName = "ulozkaref")]
        [JsonIgnore]
        public string UlozkaRefAsString { get => UlozkaRef.ToString(); set => UlozkaRef = value.ToInt(0).Value; }
    }
}
