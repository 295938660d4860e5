/*
 * Carries request header values. Each property names its header through HeaderProperty and is kept
 * out of the JSON body.
 */
using System;
using Newtonsoft.Json;
using valvivex.bradelix.Common;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [Serializable]
    public class DTO_HeaderItems
    {
        [XmlElement(ElementName = "language")]
        [JsonIgnore]
		[HeaderProperty(HeaderKey = "Accept-Language")]
        public string Language { get; set; } = "cs";

        /// <summary>
        /// Gets a new GUID with each instance, so every request object has its own correlation id
        /// unless one is set; Language starts as "cs".
        /// </summary>
        [XmlElement(ElementName = "uuid")]
        [JsonIgnore]
		[HeaderProperty(HeaderKey = "X-Correlation-Id")]
        public string UUID { get; set; } = Guid.NewGuid().ToString();
    }
}
