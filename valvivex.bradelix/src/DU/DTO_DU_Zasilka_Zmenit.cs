using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Služba ve slouží pro odeslání zprávy elektronické komunikace
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_DU_Zasilka_Zmenit : DTO_DU_Zasilka
  {
    /// <summary>
    /// ID zprávy el. komunikace
    /// </summary>
    [XmlElement(ElementName = "idzasilky")]
    [JsonIgnore]
    [QueryProperty(QueryName = "id", ChangeKeyToValue = true)]
    public string GuidID { get; set; }

    /// <summary>
    /// Číslo verze záznamu v DBS (optimistické ID)
    /// </summary>
    [XmlElement(ElementName = "verzeradku")]
    [JsonIgnore]
    [QueryProperty(QueryName = "verze", ChangeKeyToValue = true)]
    public string VerzeRadku { get; set; }
  }
}
