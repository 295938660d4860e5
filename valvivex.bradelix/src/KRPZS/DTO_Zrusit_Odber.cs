/*
 * Holds IdSubskripce, SubjektId, SubjektTyp and a PredmetId list of DTO_Notifikace_Odber_Predmet
 * read from repeated "predmetid" XML elements. The list goes to JSON once, under "predmetId".
 * IdSubskripce and PredmetId are written even when null.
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
  public class DTO_Zrusit_Odber
  {
    #region Properties
    [XmlElement(ElementName = "idsubskripce"), JsonProperty(PropertyName = "idSubskripce")]
    public string IdSubskripce { get; set; }
    [XmlElement(ElementName = "predmetid"), JsonProperty(PropertyName = "predmetId")]
    public List<DTO_Notifikace_Odber_Predmet> PredmetId { get; set; }
    [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektId { get; set; }
    [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektTyp { get; set; }
    #endregion Properties
  }
}
