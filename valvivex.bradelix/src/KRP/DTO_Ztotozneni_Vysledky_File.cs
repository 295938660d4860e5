/*
 * Has the same single ZadostId member and mappings as DTO_Ztotozneni_Vysledky: XML "zadostid",
 * JSON "idZadosti", dropped from JSON when null.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Ztotozneni_Vysledky_File
  {
    #region Properties

    [XmlElement(ElementName = "zadostid"), JsonProperty(PropertyName = "idZadosti", NullValueHandling = NullValueHandling.Ignore)]
    public string ZadostId { get; set; }

    #endregion Properties
  }
}
