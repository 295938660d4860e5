/*
 * Holds a single value, the request id, bound from the XML element "zadostid" and written as JSON
 * "idZadosti". When the getter yields null, the key is dropped entirely.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Ztotozneni_Vysledky
  {
    private string _zadostId;
    [XmlElement(ElementName = "zadostid")]
    [JsonProperty(PropertyName = "idZadosti", NullValueHandling = NullValueHandling.Ignore)]
    public string ZadostId { get { return _zadostId.ToJsonValue(); } set { _zadostId = value; } }
  }
}
