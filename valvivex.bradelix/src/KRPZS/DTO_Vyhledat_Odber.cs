/*
 * Gathers IdSubskripce, a list of DTO_Notifikace_Odber_Predmet, KanalTyp and subject fields under
 * a "data" root. VsechnySubskripce defaults to true and is filled from the text element
 * "hledatvse" through VsechnySubskripceStr, which passes the text to Helper.ToBool. IdSubskripce
 * and Predmet have no null handling, so JSON gets explicit nulls for them.
 */
using valvivex.bradelix.Helpers;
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
  public class DTO_Vyhledat_Odber
  {
    #region Properties
    [XmlElement(ElementName = "idsubskripce"), JsonProperty(PropertyName = "idSubskripce")]
    public string IdSubskripce { get; set; }
    [XmlElement(ElementName = "predmet"), JsonProperty(PropertyName = "predmetId")]
    public List<DTO_Notifikace_Odber_Predmet> Predmet { get; set; }
    /// <summary>
    /// bool.ToString gives "True" or "False", and ToLower turns that into "true" or "false".
    /// </summary>
    [XmlElement(ElementName = "hledatvse"), JsonIgnore]
    public string VsechnySubskripceStr { get { return this.VsechnySubskripce.ToString().ToLower(); } set { this.VsechnySubskripce = Helper.ToBool(value); } }
    [XmlElement(ElementName = "kanaltyp"), JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string KanalTyp { get; set; }
    [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektId { get; set; }
    [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektTyp { get; set; }
    /// <summary>
    /// This starts as true, so when "hledatvse" is absent the JSON still sends vsechnySubskripce:
    /// true.
    /// </summary>
    [XmlIgnore, JsonProperty(PropertyName = "vsechnySubskripce")]
    public Boolean VsechnySubskripce { get; set; } = true;
    #endregion Properties
  }
}
