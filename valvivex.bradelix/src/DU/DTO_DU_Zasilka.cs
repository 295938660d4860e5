using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{
  /// <summary>
  /// Datová struktura obsahující informace o odeslané nebo přijaté zprávě elektronické komunikace
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  public class DTO_DU_Zasilka : DTO_Common_Zasilka
  {
    /// <summary>
    /// Typ dokumentu / zprávy EK
    /// </summary>
    [XmlElement(ElementName = "typ")]
    [JsonProperty(PropertyName = "typ", NullValueHandling = NullValueHandling.Include)]
    public DTO_Common_PolozkaCiselniku Typ { get; set; }

    /// <summary>
    /// Specializovaná způsobilost / odborný zájem zdravotnického pracovníka vydavatele
    /// </summary>
    [XmlElement(ElementName = "odbornost")]
    [JsonProperty(PropertyName = "odbornost", NullValueHandling = NullValueHandling.Include)]
    public DTO_Common_PolozkaCiselniku Odbornost { get; set; }

    /// <summary>
    /// Datum platnosti od
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public DateTime? DatumOd { get; set; }

    /// <summary>
    /// Datum platnosti od (proměnná pro serializaci v tomto formátu XSD)
    /// </summary>
    [XmlElement(ElementName = "datumod")]
    [JsonIgnore]
    public string DatumOdAsString
    {
      // Writes the date only, in the XSD date form, so 2024-03-05 14:30 goes out as "2024-03-05".
      // A null date leaves the element out of the XML.
      get => DatumOd?.ToString("yyyy-MM-dd");
      // Text that TryToDateTime cannot read sets the date to null rather than throwing.
      set => DatumOd = value.TryToDateTime();
    }

    /// <summary>
    /// Datum platnosti do
    /// </summary>
    [XmlIgnore]
    [JsonIgnore]
    public DateTime? DatumDo { get; set; }

    /// <summary>
    /// Datum platnosti do (proměnná pro serializaci v tomto formátu XSD)
    /// </summary>
    [XmlElement(ElementName = "datumdo")]
    [JsonIgnore]
    public string DatumDoAsString
    {
      // Same rule as DatumOdAsString: only the date part is written, and null omits the element.
      get => DatumDo?.ToString("yyyy-MM-dd");
      set => DatumDo = value.TryToDateTime();
    }

    /// <summary>
    /// Zdravotnický pracovník, který je vydavatelem zprávy
    /// </summary>
    [XmlElement(ElementName = "zdravotnickypracovnik")]
    [JsonProperty(PropertyName = "zdravotnickyPracovnik", NullValueHandling = NullValueHandling.Include)]
    public string ZdravotnickyPracovnik
    {
      // The getter passes the stored value through ToJsonValue, so what serializers see can differ
      // from what was assigned.
      get => _zdravotnickyPracovni.ToJsonValue();
      set => _zdravotnickyPracovni = value;
    }
    private string _zdravotnickyPracovni;

    /// <summary>
    /// IČ AIS poskytovatele, kde je zpráva vytvořena
    /// </summary>
    [XmlElement(ElementName = "ispzs")]
    [JsonProperty(PropertyName = "ispzs", NullValueHandling = NullValueHandling.Include)]
    public string Ispzs
    {
      // When no value was set, the AIS type from the shared core service is sent instead, so this
      // getter depends on ComStarterCore being initialised.
      get => _ispzs ?? ComStarterCore.ServerCoreService.AisType;
      set => _ispzs = value;
    }
    private string _ispzs;

    /// <summary>
    /// Adresát zprávy
    /// </summary>
    [XmlElement(ElementName = "adresat")]
    [JsonProperty(PropertyName = "adresat", NullValueHandling = NullValueHandling.Include)]
    public string Adresat
    {
      get => _adresat.ToJsonValue();
      set => _adresat = value;
    }
    private string _adresat;

    /// <summary>
    /// Typ příjemce zprávy
    /// </summary>
    [XmlElement(ElementName = "adresattyp")]
    [JsonProperty(PropertyName = "adresatTyp", NullValueHandling = NullValueHandling.Include)]
    public DTO_Common_PolozkaCiselniku AdresatTyp { get; set; }

    /// <summary>
    /// Událost, ke které se zpráva váže
    /// </summary>
    [XmlElement(ElementName = "udalost")]
    [JsonProperty(PropertyName = "udalost", NullValueHandling = NullValueHandling.Include)]
    public DTO_Common_PolozkaCiselniku Udalost { get; set; }

    /// <summary>
    /// Informace o jednotlivých přikládaných dokumentech
    /// </summary>
    [XmlElement(ElementName = "dokument")]
    [JsonProperty(PropertyName = "dokument", NullValueHandling = NullValueHandling.Include)]
    public List<DTO_Common_Dokument> Dokumenty
    {
      // The list is returned as stored and may be null. XmlSerializer writes each item as a
      // repeated "dokument" element.
      get => _dokumenty;
      set => _dokumenty = value;
    }
    private List<DTO_Common_Dokument> _dokumenty;

    /// <summary>
    /// Datum a čas vytvoření zprávy
    /// </summary>
    [XmlIgnore]
    [JsonProperty(PropertyName = "datumVytvoreni", NullValueHandling = NullValueHandling.Include)] //Bez formátu - čte se ve formátu ISO z string
    [JsonConverter(typeof(DateTimeConverter))] //Zápis ve stanoveném formátu (z DateTime)
    public DateTime? DatumVytvoreni { get; set; }

    /// <summary>
    /// Datum a čas vytvoření zprávy (proměnná pro serializaci v tomto formátu XSD)
    /// </summary>
    [XmlElement(ElementName = "datumvytvoreni")]
    [JsonIgnore]
    public string DatumVytvoreniAsString
    {
      // Keeps the time to whole seconds with no zone or fraction, for example
      // "2024-03-05T14:30:00". JSON gets the same value through DateTimeConverter instead.
      get => DatumVytvoreni?.ToString("yyyy-MM-ddTHH:mm:ss");
      set => DatumVytvoreni = value.TryToDateTime();
    }

    /// <summary>
    /// Rodné číslo dítěte, pod které je zpráva navázána
    /// </summary>
    [XmlElement(ElementName = "rodic")]
    [JsonProperty(PropertyName = "rodic", NullValueHandling = NullValueHandling.Include)]
    public string Rodic
    {
      // Passed through ToJsonValue like the other text fields.
      get => _rodic.ToJsonValue();
      set => _rodic = value;
    }
    private string _rodic;
  }
}
