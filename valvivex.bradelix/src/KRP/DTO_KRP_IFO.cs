using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
  /// <summary>
  /// Data transfer object _ KRP Identifikátor fyzické osoby
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  public class DTO_KRP_IFO
  {
    /// <summary>
    /// The raw value is kept as assigned. Only the getter transforms it.
    /// </summary>
    private string _aifoKod;

    /// <summary>
    /// Alternativní identifikační fyzické osoby.  Rozlišuje cizince z/ZTP a  občana ČR.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "aifokod")]
    [JsonProperty( PropertyName = "aifoKod", NullValueHandling = NullValueHandling.Ignore )]
    public string AifoKod
    {
      // Every read passes through ToJsonValue, so the value read back may differ from the one
      // stored.
      get => _aifoKod.ToJsonValue();
      set => _aifoKod = value;
    }

    /// <summary>
    /// Stored raw and transformed on read, the same way as the aifo code.
    /// </summary>
    private string _agendaKod;

    /// <summary>
    /// Agenda, ze které je RID vydáván//Kód agendy ze systému ISoka
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "agendakod")]
    [JsonProperty( PropertyName = "agendaKod", NullValueHandling = NullValueHandling.Ignore )]
    public string AgendaKod
    {
      // Reads pass through ToJsonValue, like AifoKod.
      get => _agendaKod.ToJsonValue();
      set => _agendaKod = value;
    }
  }
}
