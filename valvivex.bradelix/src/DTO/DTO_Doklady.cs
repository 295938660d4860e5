using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
  /// <summary>
  /// Document reference. Null fields are left out of the JSON.
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  public class DTO_Doklady
  {
    #region Properties
    /// <summary>
    /// identifikátor dokladu
    /// </summary>
    [XmlElement(ElementName = "cislo"), JsonProperty(PropertyName = "cislo", NullValueHandling = NullValueHandling.Ignore)]
    public string Cislo { get; set; }

    /// <summary>
    /// typ dokladu, může nabývat těchto aktuálně povolených hodnot:
    /// OPRAVNENI => typ je Oprávnění, 
    /// IDENTIFIKACE => typ je Identifikace
    /// </summary>
    [XmlElement(ElementName = "typdokladu"), JsonProperty(PropertyName = "typDokladu", NullValueHandling = NullValueHandling.Ignore)]
    public string TypDokladu { get; set; }

    /// <summary>
    /// stát údajný jako vydavatel dokladu
    /// Povolené hodnoty:
    /// CZE
    /// </summary>
    [XmlElement(ElementName = "stat"), JsonProperty(PropertyName = "stat", NullValueHandling = NullValueHandling.Ignore)]
    public string Stat { get; set; }
    #endregion Properties
  }
}
