/*
 * Holds one patient's data, mapped to lower camel case XML elements. JSON uses the PascalCase
 * property names, because no JsonProperty gives a PropertyName. Every value, dates included, stays
 * a string with no parsing or checking.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.isin.isin
{
    /// <summary>
    /// XmlRoot pacient applies only when this class is the document root; inside PacientByID the
    /// element is named item.
    /// </summary>
    [ComVisible(false)
    , ClassInterface(ClassInterfaceType.None)
    , XmlRoot(ElementName = "pacient")]
    public class PacientDetail : IDisposable
    {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        /// <summary>
        /// Members marked NullValueHandling.Ignore are left out of JSON when null. The others, such
        /// as Id, Jmeno or PobytPsc, follow the serializer's settings and appear as null by
        /// default.
        /// </summary>
        [XmlElement(ElementName = "datumUmrti")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DatumUmrti { get; set; } = null;
        [XmlElement(ElementName = "pohlavi")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Pohlavi { get; set; } = null;
        [XmlElement(ElementName = "zemeNarozeniKod")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ZemeNarozeniKod { get; set; } = null;
        [XmlElement(ElementName = "mistoNarozeniNazev")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string MistoNarozeniNazev { get; set; } = null;
        /// <summary>
        /// The Ruian ids are kept as strings, so leading zeros or non-numeric text pass through
        /// unchanged.
        /// </summary>
        [XmlElement(ElementName = "obecNarozeniRuianId")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ObecNarozeniRuianId { get; set; } = null;
        [XmlElement(ElementName = "obvodNarozeniRuianId")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ObvodNarozeniRuianId { get; set; } = null;
        [XmlElement(ElementName = "jmeno")]
        public string Jmeno { get; set; }
        [XmlElement(ElementName = "prijmeni")]
        public string Prijmeni { get; set; }
        /// <summary>
        /// The birth date is passed through as the text found in XML, in whatever format the source
        /// sends.
        /// </summary>
        [XmlElement(ElementName = "datumNarozeni")]
        public string DatumNarozeni { get; set; }
        [XmlElement(ElementName = "cisloPojistence")]
        public string CisloPojistence { get; set; }
        [XmlElement(ElementName = "zemeObcanstviKod")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ZemeObcanstviKod { get; set; } = null;
        [XmlElement(ElementName = "zdravotniPojistovnaKod")]
        public string ZdravotniPojistovnaKod { get; set; }
        [XmlElement(ElementName = "kontaktniMobilniTelefon")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniMobilniTelefon { get; set; } = null;
        [XmlElement(ElementName = "kontaktniEmail")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniEmail { get; set; } = null;
        [XmlElement(ElementName = "kontaktniPevnaLinka")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktniPevnaLinka { get; set; } = null;
        [XmlElement(ElementName = "pobytMesto")]
        public string PobytMesto { get; set; }
        [XmlElement(ElementName = "pobytPsc")]
        public string PobytPsc { get; set; }
        /// <summary>
        /// NotifikovatEmail and NotifikovatSms are strings too, so a flag such as "true" is kept as
        /// text and JSON shows it quoted.
        /// </summary>
        [XmlElement(ElementName = "notifikovatEmail")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string NotifikovatEmail { get; set; } = null;
        [XmlElement(ElementName = "notifikovatSms")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string NotifikovatSms { get; set; } = null;
        [XmlElement(ElementName = "poznamka")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Poznamka { get; set; }

        /// <summary>
        /// Dispose releases nothing and holds no state.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
