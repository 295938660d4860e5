using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Služba na zneplatnění zprávy elektronické komunikace - z této zprávy již není lze odpovědět
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_DU_Zasilka_Zneplatnit
  {
    /// <summary>
    /// ID zprávy elektronické komunikace
    /// </summary>
    [XmlElement(ElementName = "idzasilky")]
    [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Include)]
    [QueryProperty(QueryName = "id", ChangeKeyToValue = true)]
    public string Zasilka_GUID
    {
      // The same identifier is serialized into JSON as "id" and also mapped to the "id" query
      // parameter.
      get => _zasilka_GUID.ToJsonValue();
      set => _zasilka_GUID = value;
    }
    private string _zasilka_GUID;

    /// <summary>
    /// Optimistické ID řádku v databázi, kontrola změny záznamu oproti verzi stažené klientem programu
    /// </summary>
    [XmlElement(ElementName = "verzeradku")]
    [JsonProperty(PropertyName = "verzeRadku", NullValueHandling = NullValueHandling.Include)]
    [QueryProperty(QueryName = "verze", ChangeKeyToValue = true)]
    public string VerzeRadku
    {
      // Carries the record version read by the client so the server can detect a change made since
      // then.
      get => _verzeRadku.ToJsonValue();
      set => _verzeRadku = value;
    }
    private string _verzeRadku;
  }
}
