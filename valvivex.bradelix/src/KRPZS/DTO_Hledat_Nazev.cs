/*
 * Maps the XML element "nazev" to the JSON key "nazev". No null handling is set, so a missing
 * value is still written, as JSON null.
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
  public class DTO_Hledat_Nazev 
  {
    #region Properties

    [XmlElement(ElementName = "nazev"), JsonProperty(PropertyName = "nazev")]
    public string Nazev { get; set; }

    #endregion Properties
  }
}
