using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  /// <summary>
  /// Both values are text; a missing XML element sends null for its key in the JSON.
  /// </summary>
  public class DTO_Notifikace_Odber_Predmet
  {
    #region Properties

    [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "ico")]
    public String Ico { get; set; }
    [XmlElement(ElementName = "predmettyp"), JsonProperty(PropertyName = "predmetTyp")]
    public String PredmetTyp { get; set; }
    #endregion Properties
  }
}
