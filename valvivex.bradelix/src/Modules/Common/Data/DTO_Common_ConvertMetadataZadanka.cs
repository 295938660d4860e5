/*
 * Holds the kod and id of the zadanka metadata under the same XML and JSON names. When nested in
 * DTO_Common_ConvertMetadata, the element is named ezadanka; the metadata root applies only when
 * this class is serialized on its own.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using valvivex.lib.Interfaces;
using Newtonsoft.Json;

namespace valvivex.bradelix.Modules.Common.Data
{
    /// <summary>
    /// Metadata s informacemi o žádance.
    /// </summary>
    [ComVisible(false),
    XmlRoot("metadata")]
    public class DTO_Common_ConvertMetadataZadanka : IFhirConvertMetadataZadanka
    {
        [XmlElement(ElementName = "kod")]
        [JsonProperty(PropertyName = "kod")]
        public string Kod { get; set; }

        [XmlElement(ElementName = "id")]
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
    }
}
