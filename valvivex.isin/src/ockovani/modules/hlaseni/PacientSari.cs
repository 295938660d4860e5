/*
 * Describes the patient part of a report for XML and JSON. RID and IcoZamestnavatele store what is
 * assigned but read back left-padded with zeros to fixed widths, and their setters turn null into
 * an empty string so the getters never return null. Clear nulls every property, which for the two
 * padded ones means storing an empty string.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("386D9078-D4CF-4F1C-B934-C1C579AF1D0C")]
    [XmlRoot(ElementName = "pacient")]
    public class PacientSari
    {
        public void Clear()
        {
            RID = null;
            DatumNarozeni = null;
            AktualniKontakty = null;
            KodPovolani = null;
            IcoZamestnavatele = null;
            AktualniBydliste = null;
            Kolektiv = null;
            Souvislost = null;
        }
        /// <summary>
        /// Backing store for RID; it keeps the unpadded value, and padding is applied on every
        /// read.
        /// </summary>
        private string _rid = string.Empty;
        [XmlElement(ElementName = "pacientrid")]
        [JsonProperty(PropertyName = "pacientRID", NullValueHandling = NullValueHandling.Include)]
        public string RID
        {
            // PadLeft only lengthens: "123" reads as "0000000123", while a value of ten or more
            // characters is returned unchanged.
            get { return _rid.PadLeft(10, '0'); }
            set { _rid = value ?? string.Empty; }
        }
        /// <summary>
        /// Unlike most optional fields here, JSON writes datumNarozeni as null instead of dropping
        /// it.
        /// </summary>
        [XmlElement(ElementName = "datumnarozeni")]
        [JsonProperty(PropertyName = "datumNarozeni", NullValueHandling = NullValueHandling.Include)]
        public DateTime? DatumNarozeni { get; set; }
        [XmlElement(ElementName = "aktualnikontakty")]
        [JsonProperty(PropertyName = "aktualniKontakty", NullValueHandling = NullValueHandling.Ignore)]
        public string AktualniKontakty { get; set; }
        [XmlElement(ElementName = "aktualnibydliste")]
        [JsonProperty(PropertyName = "aktualniBydliste", NullValueHandling = NullValueHandling.Ignore)]
        public AktualniBydliste AktualniBydliste { get; set; }
        [XmlElement(ElementName = "kodpovolani")]
        [JsonProperty(PropertyName = "kodPovolani", NullValueHandling = NullValueHandling.Ignore)]
        public string KodPovolani { get; set; }
        [XmlElement(ElementName = "kolektiv")]
        [JsonProperty(PropertyName = "kolektiv", NullValueHandling = NullValueHandling.Ignore)]
        public string Kolektiv { get; set; }
        [XmlElement(ElementName = "souvislost")]
        [JsonProperty(PropertyName = "souvislost", NullValueHandling = NullValueHandling.Ignore)]
        public string Souvislost { get; set; }
        private string _icoZamestnavatele = string.Empty;
        [XmlElement(ElementName = "icozamestnavatele")]
        [JsonProperty(PropertyName = "IcoZamestnavatele", NullValueHandling = NullValueHandling.Ignore)]
        public string IcoZamestnavatele
        {
            // Pads to eight characters, so "12345" reads as "00012345"; longer values pass through
            // unchanged.
            get { return _icoZamestnavatele.PadLeft(8, '0'); }
            set { _icoZamestnavatele = value ?? string.Empty; }
        }
    }
}
