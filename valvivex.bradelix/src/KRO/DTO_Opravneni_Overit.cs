/*
 * Holds six text values read from lowercase XML elements under a "data" root. Json.NET skips every
 * one of them. Instead each carries a QueryProperty attribute marked IsRequired, with
 * ChangeKeyToValue off and a QueryName spelled like the property itself.
 */
using valvivex.bradelix.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRO
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Opravneni_Overit
  {
    #region Properties

    /// <summary>
    /// The XML element "idsluzbyez" and the query name "IdSluzbyEZ" differ only in letter case, a
    /// pattern every property here follows.
    /// </summary>
    [XmlElement(ElementName = "idsluzbyez"), JsonIgnore]
    [QueryProperty(QueryName = "IdSluzbyEZ", ChangeKeyToValue = false, IsRequired = true )]
    public string IdSluzbyEZ { get; set; }

    [XmlElement(ElementName = "idtypudokumentace"), JsonIgnore]
    [QueryProperty(QueryName = "IdTypuDokumentace", ChangeKeyToValue = false, IsRequired = true)]
    public string IdTypuDokumentace { get; set; }

    /// <summary>
    /// OpravnujiciOsobaRole and OpravnujiciOsobaHodnota form a Role/Hodnota pair, and the last two
    /// properties repeat that pair for OpravnenaOsoba.
    /// </summary>
    [XmlElement(ElementName = "opravnujiciosobarole"), JsonIgnore]
    [QueryProperty(QueryName = "OpravnujiciOsobaRole", ChangeKeyToValue = false, IsRequired = true)]
    public string OpravnujiciOsobaRole { get; set; }

    [XmlElement(ElementName = "opravnujiciosobahodnota"), JsonIgnore]
    [QueryProperty(QueryName = "OpravnujiciOsobaHodnota", ChangeKeyToValue = false, IsRequired = true)]
    public string OpravnujiciOsobaHodnota { get; set; }

    [XmlElement(ElementName = "opravnenaosobarole"), JsonIgnore]
    [QueryProperty(QueryName = "OpravnenaOsobaRole", ChangeKeyToValue = false, IsRequired = true)]
    public string OpravnenaOsobaRole { get; set; }

    [XmlElement(ElementName = "opravnenaosobahodnota"), JsonIgnore]
    [QueryProperty(QueryName = "OpravnenaOsobaHodnota", ChangeKeyToValue = false, IsRequired = true)]
    public string OpravnenaOsobaHodnota { get; set; }

    #endregion Properties
  }
}
