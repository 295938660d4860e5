/*
 * Maps the XML element "kraj" to the JSON key "krajKod". No null handling is set, so a missing
 * value is written as JSON null.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Hledat_Misto 
  {
    #region Properties

    [XmlElement(ElementName = "kraj"), JsonProperty(PropertyName = "krajKod")]
    public string Kraj { get; set; }
    #endregion Properties
  }
}
