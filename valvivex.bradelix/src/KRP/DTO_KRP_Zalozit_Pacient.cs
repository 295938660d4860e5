/*
 * Patient record for a KRP create call, extending DTO_Common_Osoba with aifo entries,
 * citizenships, address, mother and place-of-birth fields. XML element names and JSON keys differ
 * in places, so XML "adresa" is written to JSON as "adresaPobytu". Every JSON-mapped property
 * shown here omits null from the output, and strings pass through ToJsonValue on read.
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
  public class DTO_KRP_Zalozit_Pacient : DTO_Common_Osoba
  {
    [XmlElement(ElementName = "aifo")]
    [JsonProperty(PropertyName = "aifo", NullValueHandling = NullValueHandling.Ignore)]
    public List<DTO_KRP_IFO> AifoList { get; set; }

    [XmlElement(ElementName = "statniobcanstvi")]
    [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> StatniObcanstviList { get; set; }

    [XmlElement(ElementName = "adresa")]
    [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_Common_Adresa Adresa { get; set; }

    [XmlElement(ElementName = "matka")]
    [JsonProperty(PropertyName = "matka", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_Common_Matka Matka { get; set; }

    /// <summary>
    /// Nullable so that an absent XML element leaves it null and the JSON key is skipped, rather
    /// than being written as 0.
    /// </summary>
    [XmlElement(ElementName = "mistonarozeniruianobecid")]
    [JsonProperty(PropertyName = "mistoNarozeniRuianObecId", NullValueHandling = NullValueHandling.Ignore)]
    public int? MistoNarozeniRuinID { get; set; }

    private string _mistoNarozeniZeme;
    [XmlElement(ElementName = "mistonarozenizemekod")]
    [JsonProperty(PropertyName = "mistoNarozeniZemeKod", NullValueHandling = NullValueHandling.Ignore)]
    public string MistoNarozeniZeme { get { return _mistoNarozeniZeme.ToJsonValue(); } set { _mistoNarozeniZeme = value; } }

    private string _mistoNarozeniSvetNazev;
    [XmlElement(ElementName = "mistonarozenisvetnazev")]
    [JsonProperty(PropertyName = "mistoNarozeniSvetNazev", NullValueHandling = NullValueHandling.Ignore)]
    public string MistoNarozeniSvetNazev { get { return _mistoNarozeniSvetNazev.ToJsonValue(); } set { _mistoNarozeniSvetNazev = value; } }

    /// <summary>
    /// Text form of the base class's DatumUmrti, used for XML only, since JsonIgnore keeps it out
    /// of JSON. Reading formats the date as yyyy-MM-dd, which drops any time of day; a null
    /// DatumUmrti gives null.
    /// </summary>
    [XmlElement(ElementName = "datumumrti")]
    [JsonIgnore]
    public override string DatumUmrtiString
    {
      get
      {
        return DatumUmrti?.ToString("yyyy-MM-dd");
      }
      // DateTime.TryParse uses the current culture, so the accepted formats depend on the machine.
      // Null, empty or unparseable text clears DatumUmrti to null instead of throwing.
      set
      {
        DatumUmrti = DateTime.TryParse(value, out DateTime tempDate) ? (DateTime?)tempDate : null;
      }
    }
  }
}
