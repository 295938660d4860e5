/*
 * Wraps one Ico string that maps XML "ico" to JSON "ico" and is omitted when null.
 * DTO_Nastavit_UrlProNotifikace inherits it.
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
  public class DTO_Hledat_Ico 
  {
    #region Properties
    [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
    public string Ico { get; set; }
    #endregion Properties
  }
}
