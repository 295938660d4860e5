/*
 * Gathers a list of DTO_Notifikace_Odber_Predmet items from repeated "predmet" XML elements, one
 * DTO_Notifikace_Prijemce, and KanalTyp, SubjektId and SubjektTyp text under a "data" root. Every
 * member is dropped from the JSON when null.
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
  public class DTO_Zalozit_Odber
  {
    #region Properties
    [XmlElement(ElementName = "predmet"), JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_Notifikace_Odber_Predmet> Predmet { get; set; }
    /// <summary>
    /// Prijemci is a single object, not a list, even though its JSON key is plural. Its OnlyPull
    /// starts as true.
    /// </summary>
    [XmlElement(ElementName = "prijemci"), JsonProperty(PropertyName = "prijemci", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_Notifikace_Prijemce Prijemci { get; set; }
    [XmlElement(ElementName = "kanaltyp"), JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string KanalTyp { get; set; }
    [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektId { get; set; }
    [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektTyp { get; set; }
    #endregion Properties
  }
}
