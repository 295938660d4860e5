using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

using System.Xml.Serialization;
namespace valvivex.bradelix.Modules.EZCA2
{
    /// <summary>
    /// Dynamická komunikační DTO, pro požadavek EZCA
    /// </summary>
    public class DTO_EZCA2_COMMON_TECHNICKY_KONTAKT
    {

        /// <summary>
        /// Validní platný email
        /// </summary>
        [XmlElement(ElementName = "email")]
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]    
        public string Email { get; set; }

        /// <summary>
        /// Telefonní číslo v mezinárodním formátu
        /// </summary>
        [XmlElement(ElementName = "telefon")]
        [JsonProperty(PropertyName = "telefon", NullValueHandling = NullValueHandling.Ignore)]    
        public string Telefon { get; set; }
    }
}
