/*
 * Adds a URL list to the inherited Ico. Each repeated XML "url" element becomes one entry, and the
 * list is sent as the JSON array "urls", dropped when null.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Nastavit_UrlProNotifikace : DTO_Hledat_Ico
  {
    #region Properties

    [XmlElement(ElementName = "url"), JsonProperty(PropertyName = "urls", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> UrlProNotifikace { get; set; }

    #endregion Properties
  }
}
