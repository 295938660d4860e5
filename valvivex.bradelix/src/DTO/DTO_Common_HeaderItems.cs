using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Hlavičkové položky pro jednotlivé REST operace. Deklaruje se na operaci po typ vstupu/výstupu, do kterého se položky zařadí, a uvede se jim název hlavičky a název položky, ze které se hodnota do hlavičky vloží.
    /// </summary>
    [Serializable]
    public class DTO_Common_HeaderItems
    {
        /// <summary>
        /// Požadovaný jazyk odpovědi
        /// </summary>
        [Common.HeaderProperty(HeaderKey = "Accept-Language")]
        [XmlElement(ElementName = "language")]
        [JsonIgnore]
        public string Language { get; set; } = "cs";

        /// <summary>
        /// Identifikátor volání.
        /// </summary>
        [Common.HeaderProperty(HeaderKey = "X-Correlation-Id")]
        [XmlElement(ElementName = "uuid")]
        [JsonIgnore]
        public string UUID { get; set; } = Guid.NewGuid().ToString();

    }
}
