/*
 * Carries the options for one FHIR message conversion, readable as XML under a data root or as
 * JSON. The zadanka part appears twice: the public eZadanka property is the XML element, and the
 * explicit IFhirConvertMetadata.eZadanka implementation exposes the same object to JSON as
 * ezadanka.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using valvivex.lib.Interfaces;
using Newtonsoft.Json;
namespace valvivex.bradelix.Modules.Common.Data
{
    /// <summary>
    /// Metadata pro konverzi FHIR zprávy.
    /// </summary>
    [Serializable,
    ComVisible(false),
    XmlRoot(ElementName = "data")]
    public class DTO_Common_ConvertMetadata : IFhirConvertMetadata
    {
        [XmlElement(ElementName = "includeattachments")]
        [JsonProperty(PropertyName = "includeAttachments")]
        public bool IncludeAttachments { get; set; }

        [XmlElement(ElementName = "ezadanka")]
        [JsonIgnore]
        public DTO_Common_ConvertMetadataZadanka eZadanka { get; set; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "ezadanka")]
        IFhirConvertMetadataZadanka IFhirConvertMetadata.eZadanka
        {
            get { return this.eZadanka; }
            // Setting through the interface throws NotSupportedException, so assign the public
            // eZadanka property instead.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// XML only; when the element is absent, the initializer value 1 stays in place, as it does
        /// for OutputFormat.
        /// </summary>
        [XmlElement(ElementName = "serverid")]
        [JsonIgnore]
        public int ServerId { get; set; } = 1;

        [XmlElement(ElementName = "outputformat")]
        [JsonProperty(PropertyName = "outputFormat")]
        public int OutputFormat { get; set; } = 1;
    }
}
