using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Služba na načtení a stáhnutí zprávy vypravené nebo přijaté
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_DU_Zasilka_Dej
  {
    /// <summary>
    /// ID zprávy elektronické komunikace
    /// </summary>
    [XmlElement(ElementName = "idzasilky")]
    [JsonIgnore]
    [IdProperty]
    public string ZasilkaID
    {
      // The identifier is excluded from JSON and marked as the Id property. It reaches the server
      // through request context rather than the body.
      get => _zasilkaID.ToJsonValue();
      set => _zasilkaID = value;
    }
    private string _zasilkaID;

    /// <summary>
    /// Stažený obsah zprávy
    /// </summary>
    [XmlElement(ElementName = "obsah")]
    [JsonIgnore]
    public string Obsah
    {
      // The downloaded content is XML-only, and JSON never carries it.
      get => _obsah.ToJsonValue();
      set => _obsah = value;
    }
    private string _obsah;
  }
}
