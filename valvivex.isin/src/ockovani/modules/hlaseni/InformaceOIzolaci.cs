/*
 * Holds MistoKod, a start date Od, an optional end date Do and Poznamka, each under the same
 * lowercase XML element and camelCase JSON key. Od is non-nullable, so it is always written, as
 * DateTime.MinValue if unset.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
  [ComVisible(false)]
  [XmlRoot(ElementName = "informaceoizolaci")]
  public class InformaceOIzolaci
  {
    [XmlElement(ElementName = "mistokod")]
    [JsonProperty(PropertyName = "mistoKod")]
    public string MistoKod { get; set; }

    [XmlElement(ElementName = "od")]
    [JsonProperty(PropertyName = "od")]
    public DateTime Od { get; set; }

    [XmlElement(ElementName = "do")]
    [JsonProperty(PropertyName = "do")]
    public DateTime? Do { get; set; }

    [XmlElement(ElementName = "poznamka")]
    [JsonProperty(PropertyName = "poznamka")]
    public string Poznamka { get; set; }
  }
}
