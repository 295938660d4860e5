/*
 * Patient record for a KRP change call, built on DTO_Common_Osoba like DTO_KRP_Zalozit_Pacient,
 * but keeping values in explicit backing fields. It adds omezenisvepravnosti and
 * zpusobilostkrizeni. The object is bound from XML element names and written with JSON keys that
 * sometimes differ, as "adresa" becomes "adresaPobytu". Most properties drop nulls from JSON; the
 * exceptions are noted on the members.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;

namespace valvivex.bradelix.KRP
{
  [System.Serializable, ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_KRP_Zmenit_Pacient : DTO_Common_Osoba
  {
    private DTO_Common_Adresa _adresa;
    private string _OmezeniSvepravnosti;
    private int? _mistoNarozeniRuinID;
    private string _mistoNarozeniZeme;
    private string _mistoNarozeniSvetNazev;

    [XmlElement(ElementName = "aifo")]
    [JsonProperty(PropertyName = "aifo", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_KRP_IFO> AifoList { get; set; }

    [XmlElement(ElementName = "statniobcanstvi")]
    [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> ObcanstviList { get; set; }

    [XmlElement(ElementName = "adresa")]
    [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_Common_Adresa Adresa { get { if (_adresa == null) { return null; } return _adresa; } set { _adresa = value; } }

    /// <summary>
    /// NullValueHandling.Include keeps omezeniSvepravnosti in the JSON as an explicit null when the
    /// getter yields null, instead of leaving the key out.
    /// </summary>
    [XmlElement(ElementName = "omezenisvepravnosti")]
    [JsonProperty(PropertyName = "omezeniSvepravnosti", NullValueHandling = NullValueHandling.Include)]
    public string OmezeniSvepravnosti { get { return _OmezeniSvepravnosti.ToJsonValue(); } set { _OmezeniSvepravnosti = value; } }

    /// <summary>
    /// Nullable int: a missing XML element stays null, and the JSON key is then skipped instead of
    /// being written as 0.
    /// </summary>
    [XmlElement(ElementName = "mistonarozeniruianobecid")]
    [JsonProperty(PropertyName = "mistoNarozeniRuianObecId", NullValueHandling = NullValueHandling.Ignore)]
    public int? MistoNarozeniRuinID { get { if (_mistoNarozeniRuinID == null) { return null; } return _mistoNarozeniRuinID; } set { _mistoNarozeniRuinID = value; } }

    [XmlElement(ElementName = "mistonarozenizemekod")]
    [JsonProperty(PropertyName = "mistoNarozeniZemeKod", NullValueHandling = NullValueHandling.Ignore)]
    public string MistoNarozeniZeme { get { return _mistoNarozeniZeme.ToJsonValue(); } set { _mistoNarozeniZeme = value; } }

    /// <summary>
    /// The property is named MistoNazozeniSvetNazev. The wire format comes from the XML and JSON
    /// names, so renaming the C# property affects only C# callers.
    /// </summary>
    [XmlElement(ElementName = "mistonarozenisvetnazev")]
    [JsonProperty(PropertyName = "mistoNarozeniSvetNazev", NullValueHandling = NullValueHandling.Ignore)]
    public string MistoNazozeniSvetNazev { get { return _mistoNarozeniSvetNazev.ToJsonValue(); } set { _mistoNarozeniSvetNazev = value; } }
    /// <summary>
    /// ZpusobilostKrizeni is bound from XML, but JsonIgnore keeps it out of the JSON payload.
    /// Unlike its neighbours, it has no backing field and does not go through ToJsonValue.
    /// </summary>
    [XmlElement(ElementName = "zpusobilostkrizeni")]

    [JsonIgnore]
    public string ZpusobilostKrizeni { get; set; }

    /// <summary>
    /// Behaves as in the create DTO. Reading gives DatumUmrti as yyyy-MM-dd, or null. Writing sets
    /// it through culture-dependent DateTime.TryParse and clears it to null on null or unparseable
    /// input.
    /// </summary>
    [XmlElement(ElementName = "datumumrti")]
    [JsonIgnore]
    public override string DatumUmrtiString
    {
      get
      {
        return DatumUmrti?.ToString("yyyy-MM-dd");
      }
      set
      {
        DatumUmrti = DateTime.TryParse(value, out DateTime tempDate) ? (DateTime?)tempDate : null;
      }
    }
  }
}
