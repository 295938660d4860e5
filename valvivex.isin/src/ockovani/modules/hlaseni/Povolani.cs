/*
 * Holds one Kod string. Hlaseni keeps a list of these, serialized as repeated povolani elements.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
  [ComVisible(false)]
  [XmlRoot(ElementName = "povolani")]
  public class Povolani
  {
    [XmlElement(ElementName = "kod")]
    [JsonProperty(PropertyName = "kod")]
    public string Kod { get; set; }
  }
}
