/*
 * Carries paging and sorting parameters for list requests, serialized under the same lower-case
 * names in XML and JSON. Only the page size is constrained, capped at the schema maximum of 100
 * when set.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// BRADELIX.SC.0001.001.01_ci.xsd
    /// <xs:complexType name="Render.StrankovaniType">
    /// <xs:sequence>
    /// <xs:element name="Page">
    /// <xs:maxInclusive value="100" />
    /// https://alfa.szrcr.cz/bradelix:changelog_bradelix_otevrena#verze_09
    /// </summary>
    [Serializable()]
    [ComVisibleAttribute(false)]
    public class DTO_Common_Strankovani
    {
        private const int c_maxSize = 100;

        /// <summary>
        /// Page is stored as given, with no range check.
        /// </summary>
        [XmlElement(ElementName = "page")]
        [JsonProperty(PropertyName = "page")]
        public int Page { get; set; }

        private int? _size;

        [XmlElement(ElementName = "size")]
        [JsonProperty(PropertyName = "size", NullValueHandling = NullValueHandling.Ignore)]
        public int? Size
        {
            get => _size;
            // Caps a value at 100 and keeps null: 250 becomes 100 and 20 stays 20, while zero or
            // negative values pass unchanged.
            set => _size = value.HasValue ? Math.Min(value ?? c_maxSize, c_maxSize) : (int?)null;
        }

        [XmlElement(ElementName = "sort")]
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public string Sort { get; set; }

        [XmlElement(ElementName = "order")]
        [JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
        public string Order { get; set; }
    }
}
