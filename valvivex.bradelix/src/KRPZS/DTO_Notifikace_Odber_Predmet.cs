using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  /// <summary>
  /// Both flags are bool, so a missing XML element sends false rather than leaving the key out of
  /// the JSON.
  /// </summary>
  public class DTO_Notifikace_Odber_Predmet
  {
    #region Properties

    [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "ico")]
    public Boolean Ico { get; set; }
    [XmlElement(ElementName = "predmettyp"), JsonProperty(PropertyName = "predmetTyp")]
    public Boolean PredmetTyp { get; set; }
    #endregion Properties
  }
}
