using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
  /// <summary>
  /// Metadata of an element. Referecni is bool, so it is always written, false by default.
  /// </summary>
  [ComVisible(false)]
  public class DTO_ElementMetadata 
  {
    #region Properties
    /// <summary>
    /// Zda se jedná o referenční položku dle CLD
    /// </summary>
    [XmlElement(ElementName = "referecni"), JsonProperty(PropertyName = "referecni", NullValueHandling = NullValueHandling.Ignore)]
    public bool Referecni { get; set; }

    /// <summary>
    /// Stav záznamu ('P'..připravený k vydání, 'A'..aktivní, 'N'..neplatný, 'X'..v procesu zneplatňování, 'E'..na platnosti, 'R'..na neplatnosti)
    /// </summary>
    [XmlElement(ElementName = "stav"), JsonProperty(PropertyName = "stav", NullValueHandling = NullValueHandling.Ignore)]
    public string Stav { get; set; }

    /// <summary>
    /// Označení zdrojového systému
    /// </summary>
    [XmlElement(ElementName = "zdroj"), JsonProperty(PropertyName = "zdroj", NullValueHandling = NullValueHandling.Ignore)]
    public string Zdroj { get; set; }
    #endregion Properties
  }
}
