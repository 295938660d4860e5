/*
 * Holds three optional text identifiers, RID, UlozkaId and UlozkaRef, read from lowercase XML
 * elements under a "data" root. Each one is left out of the JSON when null.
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
  public class DTO_Zrusit_Zadost
  {
    #region Properties

    [XmlElement(ElementName = "rid"), JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
    public string RID { get; set; }

    /// <summary>
    /// The XML name is all lowercase while JSON uses camelCase, so "ulozkaid" becomes "ulozkaId".
    /// </summary>
    [XmlElement(ElementName = "ulozkaid"), JsonProperty(PropertyName = "ulozkaId", NullValueHandling = NullValueHandling.Ignore)]
    public string UlozkaId { get; set; }

    [XmlElement(ElementName = "ulozkaref"), JsonProperty(PropertyName = "ulozkaRef", NullValueHandling = NullValueHandling.Ignore)]
    public string UlozkaRef { get; set; }

    #endregion Properties
  }
}
