/*
 * Request to cancel a KRP notification subscription, identified by subscription id, predmet items,
 * subjektId and subjektTyp. Values are bound from lowercase XML elements and written under
 * camelCase JSON keys, with nulls omitted.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]

  public class DTO_KRP_Zrusit_Odber
  {
    private string _idSubskripce;
    [XmlElement(ElementName = "idsubskripce")]
    [JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
    public string IdSubskripce { get { return _idSubskripce.ToJsonValue(); } set { _idSubskripce = value; } }

    /// <summary>
    /// The XML element "predmet" fills this list, but its JSON key is "predmetId".
    /// </summary>
    [XmlElement(ElementName = "predmet")]
    [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_KRP_Notifikace_Zadost_Predmet> PredmetList { get; set; }

    /// <summary>
    /// Read-only alias that returns the same list instance as PredmetList, so a non-null list
    /// appears in the JSON twice, under "predmetId" and "predmet". When PredmetList is null, both
    /// keys are omitted. XmlIgnore and the missing setter keep it from being bound from XML.
    /// </summary>
    [XmlIgnore]
    [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_KRP_Notifikace_Zadost_Predmet> PredmetIdList
    {
      get
      {
        return this.PredmetList;
      }
    }

    private string _subjektId;
    [XmlElement(ElementName = "subjektid")]
    [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektId { get { return _subjektId.ToJsonValue(); } set { _subjektId = value; } }

    private string _subjektTyp;
    [XmlElement(ElementName = "subjekttyp")]
    [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektTyp { get { return _subjektTyp.ToJsonValue(); } set { _subjektTyp = value; } }
  }
}
