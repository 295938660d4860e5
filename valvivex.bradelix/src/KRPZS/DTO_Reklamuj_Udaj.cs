/*
 * Gathers an Ico, a date, PopisReklamace, Zduvodneni and two nested objects,
 * DTO_PolozkyReklamacePracoviste and DTO_Reklamujici, under a "data" root. In XML the date travels
 * as text through DatumReklamaceStr, which parses the text when it is set and formats the value in
 * UTC when it is read. JSON gets the DateTime itself through DateTimeConverter.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_Reklamuj_Udaj
  {
    #region Properties
    /// <summary>
    /// DateTime is a value type, so NullValueHandling never drops it, and an unset date still goes
    /// to JSON as DateTime.MinValue.
    /// </summary>
    [XmlIgnore, JsonProperty(PropertyName = "datumReklamace", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(valvivex.bradelix.DTO.DateTimeConverter))]
    public DateTime DatumReklamace { get; set; }

    [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
    public string Ico { get; set; }

    [XmlElement(ElementName = "datumreklamace"), JsonIgnore]
    public string DatumReklamaceStr
    {
      // The value is converted to UTC before the literal "Z" is written, so 14:07 local time gives
      // the matching UTC time.
      get { return this.DatumReklamace.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"); }
      set
      {
        DateTime datum;
        // DateTime.TryParse uses the current culture's rules.
        if (!DateTime.TryParse(value, out datum))
        {
          // Throwing here means an empty or malformed element is rejected rather than left as
          // DateTime.MinValue.
          throw new Exception("Neplatný formát data v elementu 'datumReklamace'");
        }

        this.DatumReklamace = datum;
      }
    }

    [XmlElement(ElementName = "popisreklamace"), JsonProperty(PropertyName = "popisReklamace", NullValueHandling = NullValueHandling.Ignore)]
    public string PopisReklamace { get; set; }

    [XmlElement(ElementName = "zduvodneni"), JsonProperty(PropertyName = "zduvodneni", NullValueHandling = NullValueHandling.Ignore)]
    public string Zduvodneni { get; set; }

    /// <summary>
    /// The nested object is written in full under "udajReklamace", or dropped from JSON when null.
    /// </summary>
    [XmlElement(ElementName = "udajreklamace"), JsonProperty(PropertyName = "udajReklamace", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_PolozkyReklamacePracoviste Udaj { get; set; }
    [XmlElement(ElementName = "reklamujici"), JsonProperty(PropertyName = "reklamujici", NullValueHandling = NullValueHandling.Ignore)]
    public DTO_Reklamujici Reklamujici { get; set; }

    #endregion Properties
  }

}
