using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  /// <summary>
  /// Notification recipient. The two boolean flags are read from XML as strings through
  /// Helper.ToBool and written to JSON as bools.
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  public class DTO_Notifikace_Prijemce
  {
    #region Properties

    [XmlElement(ElementName = "url"), JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
    public string Url { get; set; }
    [XmlIgnore, JsonProperty(PropertyName = "pouzitDefaultniURL")]
    public Boolean OnlyDefaultUrl { get; set; }
    /// <summary>
    /// The XML value is text. The getter writes the flag back in lowercase, for example "true".
    /// </summary>
    [XmlElement(ElementName = "jenomPull"), JsonIgnore]
    public string OnlyPullStr { get { return this.OnlyPull.ToString().ToLower(); } set { this.OnlyPull = Helper.ToBool(value); } }

    /// <summary>
    /// The XML element is named like the JSON key, but XML reads this string form while JSON uses
    /// the bool property OnlyDefaultUrl.
    /// </summary>
    [XmlElement(ElementName = "pouzitDefaultniURL"), JsonIgnore]
    public string OnlyDefaultUrlStr { get { return this.OnlyDefaultUrl.ToString().ToLower(); } set { this.OnlyDefaultUrl = Helper.ToBool(value); } }

    /// <summary>
    /// Pokud true není třeba zadávat url, ale je nutné zadat tento atribut s hodnotou true. 
    /// Nastaví se automatický pull ve struktuře v podobě true. 
    /// Při nastavení této hodnoty nelze využít notifikaci typu push. 
    /// Ostatní nastavení u organizační pozice s filtrací žádosti zůstane nezměněno.
    /// </summary>
    [XmlIgnore, JsonProperty(PropertyName = "jenomPull")]
    public Boolean OnlyPull { get; set; } = true;
    #endregion Properties
  }
}
