using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.eZadanka
{
    /// <summary>
    /// Hlavička
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_Zadanka_Header
    {
        /// <summary>
        /// Jazyk obsahu
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [HeaderProperty(HeaderKey = "Accept-Language")]
        public string AcceptLanguage { get; set; } = "cs";

        /// <summary>
        /// Korelační ID požadavku, výchozí hodnota je nově vygenerovaný GUID.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [HeaderProperty(HeaderKey = "X-Correlation-Id")]
        public string CorrelationId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Id trace požadavku, výchozí hodnota je nově vygenerovaný GUID.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [HeaderProperty(HeaderKey = "X-Trace-Id")]
        public string TraceId { get; set; } = Guid.NewGuid().ToString();
    }
}
