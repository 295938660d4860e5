/*
 * Adds one address, under element and key "adresa", to the fields inherited from DTO_Osoba.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [System.Serializable]
    public class DTO_Matka : DTO_Osoba
    {
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresa")]
        public DTO_Adresa Adresa { get; set; }
    }
}
