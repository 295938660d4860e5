using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
  /// <summary>
  /// Data transfer object - KRP generování dočasného RID
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Generovat_Docasny_RID
  {
    /// <summary>
    /// Pocet is used only for JSON. XML reads and writes the count through PocetStr.
    /// </summary>
    [XmlIgnore]
    [JsonProperty( PropertyName = "pocet" )]
    public int Pocet { get; set; }

    /// <summary>
    /// Počet generovaných identifikátorů
    /// </summary>
    [XmlElement( ElementName = "pocet" )]
    [JsonIgnore]
    public string PocetStr
    {
      // Written to XML as decimal text, for example 5 becomes "5".
      get => Pocet.ToString();
      // The text is parsed as base 10. If ToInt yields no value, .Value throws, so a non-numeric
      // count fails deserialization.
      set => Pocet = value.ToInt( 10 ).Value;
    }
  }
}
