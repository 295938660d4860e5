/*
 * Carries sixteen text fields, each read from a lowercase XML element and written to JSON under a
 * key that often differs from it. Null fields are left out of the JSON. It has no XML root
 * attribute, and DTO_Reklamuj_Udaj holds it as its "udajreklamace" element.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.KRPZS
{
  [ComVisible(false)]
  public class DTO_PolozkyReklamacePracoviste
  {
    #region Properties

    /// <summary>
    /// XML "ico" becomes JSON "poskytovatelIco", and "nazev" below likewise gains the poskytovatel
    /// prefix.
    /// </summary>
    [XmlElement(ElementName = "ico"), JsonProperty(PropertyName = "poskytovatelIco", NullValueHandling = NullValueHandling.Ignore)]
    public string Ico { get; set; }

    [XmlElement(ElementName = "nazev"), JsonProperty(PropertyName = "poskytovatelNazev", NullValueHandling = NullValueHandling.Ignore)]
    public string Nazev { get; set; }

    [XmlElement(ElementName = "adresa"), JsonProperty(PropertyName = "adresa", NullValueHandling = NullValueHandling.Ignore)]
    public string Adresa { get; set; }

    /// <summary>
    /// XML "typ" is renamed to "typPoskytovatele" in JSON.
    /// </summary>
    [XmlElement(ElementName = "typ"), JsonProperty(PropertyName = "typPoskytovatele", NullValueHandling = NullValueHandling.Ignore)]
    public string TypPoskytovatele { get; set; }

    /// <summary>
    /// The three contact fields take a "kontaktni" prefix in JSON: "email" becomes
    /// "kontaktniEmail", and telefon and web follow the same rule.
    /// </summary>
    [XmlElement(ElementName = "email"), JsonProperty(PropertyName = "kontaktniEmail", NullValueHandling = NullValueHandling.Ignore)]
    public string Email { get; set; }

    [XmlElement(ElementName = "telefon"), JsonProperty(PropertyName = "kontaktniTelefon", NullValueHandling = NullValueHandling.Ignore)]
    public string Telefon { get; set; }

    [XmlElement(ElementName = "web"), JsonProperty(PropertyName = "kontaktniWeb", NullValueHandling = NullValueHandling.Ignore)]
    public string Web { get; set; }

    [XmlElement(ElementName = "datovaschranka"), JsonProperty(PropertyName = "datovaSchranka", NullValueHandling = NullValueHandling.Ignore)]
    public string DatovaSchranka { get; set; }

    [XmlElement(ElementName = "rozhodnuti"), JsonProperty(PropertyName = "rozhodnuti", NullValueHandling = NullValueHandling.Ignore)]
    public string Rozhodnuti { get; set; }

    [XmlElement(ElementName = "opravneni"), JsonProperty(PropertyName = "opravneni", NullValueHandling = NullValueHandling.Ignore)]
    public string Opravneni { get; set; }

    /// <summary>
    /// XML "ordinacnidoba" becomes "provozniOrdinacniDoba" in JSON.
    /// </summary>
    [XmlElement(ElementName = "ordinacnidoba"), JsonProperty(PropertyName = "provozniOrdinacniDoba", NullValueHandling = NullValueHandling.Ignore)]
    public string OrdinacniDoba { get; set; }

    [XmlElement(ElementName = "sluzby"), JsonProperty(PropertyName = "sluzby", NullValueHandling = NullValueHandling.Ignore)]
    public string Sluzby { get; set; }

    [XmlElement(ElementName = "zdravotnickezarizeni"), JsonProperty(PropertyName = "zdravotnickeZarizeni", NullValueHandling = NullValueHandling.Ignore)]
    public string ZdravotnickeZarizeni { get; set; }

    /// <summary>
    /// PocetLuzek is kept as text, so the XML string passes to JSON unchanged and quoted, for
    /// example "40" rather than the number 40.
    /// </summary>
    [XmlElement(ElementName = "pocetluzek"), JsonProperty(PropertyName = "pocetLuzek", NullValueHandling = NullValueHandling.Ignore)]
    public string PocetLuzek { get; set; }

    /// <summary>
    /// Unlike its neighbours, this JSON key stays all lowercase and matches the XML element name
    /// exactly.
    /// </summary>
    [XmlElement(ElementName = "pristrojovatechnika"), JsonProperty(PropertyName = "pristrojovatechnika", NullValueHandling = NullValueHandling.Ignore)]
    public string PristrojovaTechnika { get; set; }

    [XmlElement(ElementName = "vymennasit"), JsonProperty(PropertyName = "vymennaSit", NullValueHandling = NullValueHandling.Ignore)]
    public string VymennaSit { get; set; }
    #endregion Properties
  }
}
