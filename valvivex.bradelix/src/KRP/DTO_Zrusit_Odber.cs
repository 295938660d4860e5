/*
 * Carries IdSubskripce, SubjektId, SubjektTyp and a list of DTO_Notifikace_Zadost_Predmet items
 * read from repeated "predmet" XML elements. The list reaches JSON twice. Predmet writes it under
 * "predmetId", and the read-only PredmetId returns the same list object under "predmet". Either
 * key is dropped when the list is null.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.KRPZS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRP
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Zrusit_Odber
  {
    #region Properties

    [XmlElement(ElementName = "idsubskripce"), JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
    public string IdSubskripce { get; set; }
    [XmlElement(ElementName = "predmet"), JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_Notifikace_Zadost_Predmet> Predmet { get; set; }

    /// <summary>
    /// XmlIgnore keeps XmlSerializer from handling this alias of Predmet, so only Predmet's
    /// repeated "predmet" elements appear in the XML.
    /// </summary>
    [XmlIgnore, JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_Notifikace_Zadost_Predmet> PredmetId
    {
      get { return this.Predmet; }
    }

    [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektId { get; set; }
    [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
    public string SubjektTyp { get; set; }
    #endregion Properties
  }
}
