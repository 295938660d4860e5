using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Hlavičkové položky pro jednotlivé REST operace. Deklaruje se na operaci po typ vstupu/výstupu, do kterého se položky zařadí, a uvede se jim název hlavičky a název položky, ze které se hodnota do hlavičky vloží.
    /// </summary>
    [Serializable]
    public abstract class DTO_Common_RecordIdent : DTO_Common_HeaderItems
    {
        /// <summary>
        /// ID záznamu
        /// </summary>
        [Common.HeaderProperty(HeaderKey = "id")]
        [Common.PathProperty(PathName = "id")]
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        public string Id { get => _id.ToJsonValue(true); set => _id = value; }
        /// <summary>
        /// Id goes to the "id" header and the "id" path segment and never into the JSON body.
        /// </summary>
        private string _id;

        /// <summary>
        /// Verze záznamu
        /// </summary>
        [Common.HeaderProperty(HeaderKey = "If-Match")]
        [XmlElement(ElementName = "verze")]
        [JsonIgnore]
        public string Verze { get => _verze.ToJsonValue(true); set => _verze = value; }
        /// <summary>
        /// The version is sent as the If-Match header, so an outdated value makes the service
        /// reject the request.
        /// </summary>
        private string _verze;

        private string _duvod;
        /// <summary>
        /// Důvod
        /// </summary>
        [XmlElement(ElementName = "duvod")]
        [JsonProperty(PropertyName = "duvod", NullValueHandling = NullValueHandling.Ignore)]
        public string Duvod { get => _duvod.ToJsonValue(true); set => _duvod = value; }
    }
}
