/*
 * Wraps a single ZadostId, read from the XML element "zadostid" and written to JSON as
 * "idZadosti". A null value is left out of the JSON.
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
  public class DTO_Ztotozneni_Vysledky
  {

    #region Properties

    [XmlElement(ElementName = "zadostid"), JsonProperty(PropertyName = "idZadosti", NullValueHandling = NullValueHandling.Ignore)]
    public string ZadostId { get; set; }

    #endregion Properties
  }
}
