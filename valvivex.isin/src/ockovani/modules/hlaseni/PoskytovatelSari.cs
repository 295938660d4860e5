/*
 * Describes the care provider part of a report. The pcz code is stored as assigned and read back
 * zero-padded to three characters; JSON keeps pcz and icp even when null, while the phone and
 * doctor identification are dropped when null. Clear resets every property except ICO.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.Guid("4DA4B11A-75F0-4501-B2A9-F102C73B8DB8")]
    [XmlRoot(ElementName = "poskytovatel")]
    public class PoskytovatelSari
    {
        public void Clear()
        {
            // Assigning empty or null is equivalent here, since the setter stores null as an empty
            // string.
            PZS = String.Empty;
            ICP = null;
            TelefonLekare = null;
            IdentifikaceLekare = null;
        }
        private string _pzs = string.Empty;
        [XmlElement(ElementName = "pcz")]
        [JsonProperty(PropertyName = "pcz", NullValueHandling = NullValueHandling.Include)]
        public string PZS
        {
            // Three-character padding: "7" reads as "007", and "1234" stays as it is.
            get { return _pzs.PadLeft(3, '0'); }
            set { _pzs = value ?? string.Empty; }
        }
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string ICO { get; set; } = "";

        [XmlElement(ElementName = "icp")]
        [JsonProperty(PropertyName = "icp", NullValueHandling = NullValueHandling.Include)]
        public string ICP { get; set; }

        [XmlElement(ElementName = "telefonnalekare")]
        [JsonProperty(PropertyName = "telefonNaLekare", NullValueHandling = NullValueHandling.Ignore)]
        public string TelefonLekare { get; set; }

        [XmlElement(ElementName = "identifikacelekareakontakty")]
        [JsonProperty(PropertyName = "identifikaceLekareAKontakty", NullValueHandling = NullValueHandling.Ignore)]
        public string IdentifikaceLekare { get; set; }
    }
}
