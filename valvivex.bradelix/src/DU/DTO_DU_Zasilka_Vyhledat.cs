using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Služba na načtení a stáhnutí zprávy vypravené nebo přijaté
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class DTO_DU_Zasilka_Vyhledat
  {
    /// <summary>
    /// Rodné číslo pacienta, pro kterého jsou informace určeny
    /// </summary>
    [XmlElement(ElementName = "pacient")]
    [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Include)]
    public string Pacient
    {
      get => _pacient.ToJsonValue();
      set => _pacient = value;
    }
    private string _pacient;

    /// <summary>
    /// Autor zprávy - strukturovaný záznam zasílaný v XML
    /// </summary>
    [XmlElement(ElementName = "autor")]
    [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Include)]
    public string AutorAsString
    {
      get => _autor.ToJsonValue();
      set => _autor = value;
    }
    private string _autor;

    /// <summary>
    /// jedentifikátor zprávy vygenerovaný příjemcem
    /// </summary>
    [XmlElement(ElementName = "prijemce")]
    [JsonProperty(PropertyName = "prijemce", NullValueHandling = NullValueHandling.Include)]
    public string Prijemce
    {
      get => _prijemce.ToJsonValue();
      set => _prijemce = value;
    }
    private string _prijemce;

    /// <summary>
    /// jedentifikátor zprávy vygenerovaný odesílatelem
    /// </summary>
    [XmlElement(ElementName = "poskytovatel")]
    [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Include)]
    public string Poskytovatel
    {
      get => _poskytovatel.ToJsonValue();
      set => _poskytovatel = value;
    }
    private string _poskytovatel;

    /// <summary>
    /// idZasilky
    /// </summary>
    [XmlElement(ElementName = "idzasilky")]
    [JsonProperty(PropertyName = "idZasilky", NullValueHandling = NullValueHandling.Include)]
    public string Zasilka_GUID
    {
      get => zasilka_guid.ToJsonValue();
      set => zasilka_guid = value;
    }
    private string zasilka_guid;

    /// <summary>
    /// Začátek zadaného období
    /// </summary>
    [XmlIgnore]
    [JsonProperty(PropertyName = "datumOd")] //Bez formátu - čte se ve formátu ISO z string
    [JsonConverter(converterType: typeof(DateTimeConverter))] //Zápis ve stanoveném formátu (z DateTime)
    public DateTime DatumOd { get; set; }

    /// <summary>
    /// Začátek zadaného období v textové podobě
    /// </summary>
    [XmlElement(ElementName = "datumod")]
    [JsonIgnore]
    public string DatumOdAsString
    {
      // Uses the current culture's default format, not the XSD form used in DTO_DU_Zasilka.
      get => DatumOd.ToString();
      set
      {
        // A missing or unparsable value throws here, during XML deserialization, so the date is
        // mandatory for a search. DateTime.TryParse follows the current culture.
        if (value == null || !DateTime.TryParse(value, out var res))
          throw new Exception("Položka 'DatumOd' je povinná.");

        // res is assigned only when TryParse succeeded, because the branch above throws otherwise.
        DatumOd = res;
      }
    }

    /// <summary>
    /// Konec zadaného období
    /// </summary>
    [XmlIgnore]
    [JsonProperty(PropertyName = "datumDo")] //Bez formátu - čte se ve formátu ISO z string
    [JsonConverter(converterType: typeof(DateTimeConverter))] //Zápis ve stanoveném formátu (z DateTime)
    public DateTime DatumDo { get; set; }

    /// <summary>
    /// Konec zadaného období v textové podobě
    /// </summary>
    [XmlElement(ElementName = "datumdo")]
    [JsonIgnore]
    public string DatumDoAsString
    {
      // Uses the current culture format, like DatumOdAsString.
      get => DatumDo.ToString();
      set
      {
        // Unlike DatumOd, the text is parsed through TryToDateTime, and a failed parse gives null.
        var val = value.TryToDateTime();

        if (!val.HasValue)
          throw new Exception("Položka 'DatumDo' je povinná.");

        // Runs only when a value exists, because null throws just above.
        DatumDo = val.Value;
      }
    }

    /// <summary>
    /// Umožňuje stránkování zobrazených dat.
    /// </summary>
    [XmlElement(ElementName = "strankovani")]
    [JsonProperty(PropertyName = "strankovani", NullValueHandling = NullValueHandling.Include)]
    public DTO_Common_Strankovani Strankovani { get; set; }
  }
}
