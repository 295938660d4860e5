/*
 * Request object holding a list of DTO_KRP_Notifikace_Zadost_Predmet items, a
 * DTO_KRP_Notifikace_Prijemce object and three strings. Each of these is mapped to a lowercase XML
 * element and a camelCase JSON key, so one instance can be filled from XML and then written as
 * JSON. String properties keep their raw value in a backing field and return it through
 * ToJsonValue on every read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Zalozit_Odber
  {
    [XmlElement(ElementName = "predmet")]
    [JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_KRP_Notifikace_Zadost_Predmet> PredmetList { get; set; }

    [XmlElement(ElementName = "prijemci")]
    [JsonProperty(PropertyName = "prijemci", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_KRP_Notifikace_Prijemce Prijemci { get; set; }

    private string _kanalTyp;

    /// <summary>
    /// Unlike the other members, NullValueHandling.Include keeps the kanalTyp key in the JSON as an
    /// explicit null when the getter yields null, instead of dropping it.
    /// </summary>
    [XmlElement(ElementName = "kanaltyp")]
    [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
    public string KanalTyp { get { return _kanalTyp.ToJsonValue(); } set { _kanalTyp = value; } }
    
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
