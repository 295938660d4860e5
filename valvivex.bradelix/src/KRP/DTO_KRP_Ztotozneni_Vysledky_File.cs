/*
 * Same shape as DTO_KRP_Ztotozneni_Vysledky, differing only in NullValueHandling.Include. When the
 * getter yields null, "idZadosti" is still written as an explicit JSON null instead of being
 * omitted.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Ztotozneni_Vysledky_File
  {
    private string _zadostId;
    [XmlElement(ElementName = "zadostid")]
    [JsonProperty(PropertyName = "idZadosti", NullValueHandling = NullValueHandling.Include)]
    public string ZadostId { get { return _zadostId.ToJsonValue(); } set { _zadostId = value; } }
  }
}
