/*
 * Defines the Hlaseni payload and its AktualniBydliste part, mapped to lowercase XML element names
 * and camelCase JSON keys. The request wrapper deserializes incoming XML into Hlaseni and
 * serializes it to JSON. Clear resets the payload for reuse, and Dispose drops its child objects
 * once, guarded by Disposing. Povolani, Zamestnavatel and InformaceOIzolaci are nested as child
 * elements and objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace valvivex.isin.ockovani.modules.hlaseni
{
	using logger = valvivex.isin.logger.Logger;
  [Serializable]
  [ComVisible(false)]
  [XmlRoot(ElementName = "aktualnibydliste")]
  public class AktualniBydliste
  {

    /// <summary>
    /// Unlike the later fields, Obec and Okres set no per-property NullValueHandling, so a null
    /// here follows the serializer settings; SaveToJson drops nulls globally.
    /// </summary>
    [DefaultValue(null)]
    [XmlElement(ElementName="obec")]
    [JsonProperty(PropertyName = "obec")]
    public string Obec { get; set; }

    [DefaultValue(null)]
    [XmlElement(ElementName="okres")]
    [JsonProperty(PropertyName = "okres")]
    public string Okres { get; set; }

    [DefaultValue(null)]
    [XmlElement(ElementName="ulice")]
    [JsonProperty(PropertyName = "ulice", NullValueHandling = NullValueHandling.Ignore)]
    public string Ulice { get; set; }

    [DefaultValue(null)]
    [XmlElement(ElementName="cislodomu")]
    [JsonProperty(PropertyName = "cisloDomu", NullValueHandling = NullValueHandling.Ignore)]
    public string CisloDomu { get; set; }

    [DefaultValue(null)]
    [XmlElement(ElementName="psc")]
    [JsonProperty(PropertyName = "psc", NullValueHandling = NullValueHandling.Ignore)]
    public string Psc { get; set; }

    [DefaultValue(null)]
    [XmlElement(ElementName="ruianadresnimisto")]
    [JsonProperty(PropertyName = "ruianAdresniMisto", NullValueHandling = NullValueHandling.Ignore)]
    public int? RuianAdresniMisto { get; set; }

    /// <summary>
    /// Sets every field to null and keeps the object itself, so callers holding it still see the
    /// same instance.
    /// </summary>
    public void Clear()
    {
      Obec = null;
      Okres = null;
      Ulice = null;
      CisloDomu = null;
      Psc = null;
      RuianAdresniMisto = null;
    }
  }

  [ComVisible(false)]
  [XmlRoot(ElementName = "data")]
  public class Hlaseni : IDisposable
  {

    [XmlElement(ElementName = "cislohlaseni")]
    [JsonIgnore]
    public string CisloHlaseni { get; set; }

    [XmlElement(ElementName = "id", IsNullable = false)]
    [JsonIgnore]
    internal string _id { get; set; }

    /// <summary>
    /// Rid reads and writes through _id, so the value exposed under the rid element and JSON key is
    /// whatever _id holds.
    /// </summary>
    [XmlElement(ElementName = "rid")]
    [JsonProperty(PropertyName = "rid")]
    public string Rid { get { return _id; } set { _id = value; } }

    [XmlElement(ElementName = "datumnarozeni")]
    [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? DatumNarozeni { get; set; }

    /// <summary>
    /// Starts null on Hlaseni itself. The request wrapper creates the list in its constructor, and
    /// Clear requires it to be non-null.
    /// </summary>
    [XmlElement(ElementName = "povolani")]
    [JsonProperty(PropertyName = "povolani", NullValueHandling = NullValueHandling.Ignore)]
    public List<Povolani> Povolani { get; set; }

    [XmlElement(ElementName = "zamestnavatel")]
    [JsonProperty(PropertyName = "zamestnavatel")]
    public Zamestnavatel Zamestnavatel { get; set; }

    [XmlElement(ElementName = "aktualnibydliste")]
    [JsonProperty(PropertyName = "aktualniBydliste", NullValueHandling = NullValueHandling.Ignore)]
    public AktualniBydliste AktualniBydliste { get; set; }

    [XmlElement(ElementName = "kontaktpacienta")]
    [JsonProperty(PropertyName = "kontaktPacienta")]
    public string KontaktPacienta { get; set; }

    [XmlElement(ElementName = "kolektiv")]
    [JsonProperty(PropertyName = "kolektiv")]
    public string Kolektiv { get; set; }

    [XmlElement(ElementName = "souvislost")]
    [JsonProperty(PropertyName = "souvislost")]
    public string Souvislost { get; set; }

    [XmlElement(ElementName = "icp")]
    [JsonProperty(PropertyName = "icp")]
    public string Icp { get; set; }

    [XmlElement(ElementName = "pcz")]
    [JsonProperty(PropertyName = "pcz")]
    public string Pcz { get; set; }

    [XmlElement(ElementName = "nrzpid")]
    [JsonProperty(PropertyName = "nrzpId", NullValueHandling = NullValueHandling.Ignore)]
    public string NrzpId { get; set; }

    [XmlElement(ElementName = "lekarjmeno")]
    [JsonProperty(PropertyName = "lekarJmeno")]
    public string LekarJmeno { get; set; }

    [XmlElement(ElementName = "lekarprijmeni")]
    [JsonProperty(PropertyName = "lekarPrijmeni")]
    public string LekarPrijmeni { get; set; }

    [XmlElement(ElementName = "lekarkontakt")]
    [JsonProperty(PropertyName = "lekarKontakt")]
    public string LekarKontakt { get; set; }

    [XmlElement(ElementName = "verzesystemu")]
    [JsonProperty(PropertyName = "verzeSystemu", NullValueHandling = NullValueHandling.Ignore)]
    public string VerzeSystemu { get; set; }

    [XmlElement(ElementName = "diagnozakod")]
    [JsonProperty(PropertyName = "diagnozaKod")]
    public string DiagnozaKod { get; set; }

    [XmlElement(ElementName = "datumprvnichpriznaku")]
    [JsonProperty(PropertyName = "datumPrvnichPriznaku", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime? DatumPrvnichPriznaku { get; set; }

    /// <summary>
    /// Because this date cannot be null, it is always written, and Clear resets it to
    /// DateTime.MinValue.
    /// </summary>
    [XmlElement(ElementName = "datumstanovenidiagnozy")]
    [JsonProperty(PropertyName = "datumStanoveniDiagnozy")]
    public DateTime DatumStanoveniDiagnozy { get; set; }

    [XmlElement(ElementName = "informaceoizolaci")]
    [JsonProperty(PropertyName = "informaceOIzolaci", NullValueHandling = NullValueHandling.Ignore)]
    public InformaceOIzolaci InformaceOIzolaci { get; set; }

    [XmlElement(ElementName = "poznamka")]
    [JsonProperty(PropertyName = "poznamka", NullValueHandling = NullValueHandling.Ignore)]
    public string Poznamka { get; set; }

    /// <summary>
    /// This initial value remains whenever the incoming XML has no definicepripadu element, since
    /// the serializer only sets members it finds. Clear does not reset it.
    /// </summary>
    [XmlElement(ElementName = "definicepripadu")]
    [JsonProperty(PropertyName = "definicePripadu")]
    public string DefinicePripadu { get; set; } = "Podezreni";

    [XmlIgnore]
    [JsonIgnore]
    public bool Disposing { get; private set; }

    #region Constructors
    /// <summary>
    /// No child objects are created here, so Povolani, AktualniBydliste, Zamestnavatel and
    /// InformaceOIzolaci all start null.
    /// </summary>
    public Hlaseni()
    {
      logger.Method();
    }

    public void Dispose()
    {
      // The flag makes every call after the first a no-op.
      if (Disposing) return;
      Disposing = true;
      // Povolani may be null when the report has no occupation codes.
      Povolani?.Clear();
      Povolani = null;
      AktualniBydliste = null;
      InformaceOIzolaci = null;
      Zamestnavatel = null;
      logger.Result();
    }

    #endregion

    /// <summary>
    /// Scalars become null, the Povolani list is emptied in place, and Zamestnavatel and
    /// InformaceOIzolaci are replaced with fresh empty instances. Rid, DatumNarozeni, Kolektiv,
    /// Souvislost and DefinicePripadu keep their values.
    /// </summary>
    public void Clear()
    {
      CisloHlaseni = null;
      // Povolani must be non-null here; after Dispose it is null.
      Povolani.Clear();
      Zamestnavatel = null;
      Zamestnavatel = new Zamestnavatel();
      AktualniBydliste = null;
      AktualniBydliste = new AktualniBydliste();
      KontaktPacienta = null;
      AktualniBydliste = null;
      Icp = null;
      NrzpId = null;
      Pcz = null;
      LekarKontakt = null;
      LekarJmeno = null;
      LekarPrijmeni = null;
      DatumPrvnichPriznaku = null;
      // MinValue stands for an unset date because this property cannot hold null.
      DatumStanoveniDiagnozy = DateTime.MinValue;
      VerzeSystemu = null;
      DiagnozaKod = null;
      InformaceOIzolaci = null;
      InformaceOIzolaci = new InformaceOIzolaci();
      Poznamka = null;
    }
  }
}
