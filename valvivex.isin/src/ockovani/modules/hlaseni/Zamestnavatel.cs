/*
 * Holds two strings, Ico and Nazev, written as ico and nazev in both XML and JSON. Hlaseni holds
 * one of these, and its Clear swaps in an empty instance.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
  [ComVisible(false)]
  [XmlRoot(ElementName = "zamestnavatel")]
  public class Zamestnavatel
  {
    [XmlElement(ElementName = "ico")]
    [JsonProperty(PropertyName = "ico")]
    public string Ico { get; set; }

    [XmlElement(ElementName = "nazev")]
    [JsonProperty(PropertyName = "nazev")]
    public string Nazev { get; set; }
  }
}
