/*
 * Holds an integer RID that XML reads as text through RIDStr and JSON writes as the number
 * "pracovnikid".
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  [Serializable]
  [ComVisible(false)]
  public class DTO_Notifikace_Zadost_Predmet 
  {
    #region Properties
    /// <summary>
    /// An int is never null, so NullValueHandling has no effect here and "pracovnikid" is always
    /// written, as 0 when unset.
    /// </summary>
    [XmlIgnore, JsonProperty(PropertyName = "pracovnikid", NullValueHandling = NullValueHandling.Ignore)]
    public int RID { get; set; }

    [XmlElement(ElementName = "pracovnikid"), JsonIgnore]
    public string RIDStr { get { return this.RID.ToString(); } set { this.RID = Helper.ToInt(value, 0).Value; } }
    #endregion Properties
  }
}
