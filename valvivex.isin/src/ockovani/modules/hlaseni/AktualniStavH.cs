/*
 * Models a hospitalization state block for XML and JSON: a place of hospitalization, an optional
 * multiresistance flag that JSON leaves out while null, and a list of Data items. Clear restores
 * that state in place so the object can be reused.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.isin.ockovani.modules.hlaseni
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "aktualnistavhospitalizace")]
    public class AktualniStavH
    {
        public void Clear()
        {
            this.MistoHospitalizace = "";
            this.Multiresistence = null;
            // Empties the existing list rather than replacing it, so code holding a reference to
            // Data sees the same list cleared.
            this.Data.Clear();
        }
        [XmlElement(ElementName = "mistohospitalizace")]
        [JsonProperty(PropertyName = "mistoHospitalizace")]
        public string MistoHospitalizace { get; set; } = "";

        [XmlElement(ElementName = "multiresistence")]
        [JsonProperty(PropertyName = "multiresistence", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Multiresistence { get; set; }

        [XmlElement(ElementName = "data")]
        [JsonProperty(PropertyName = "data")]
        public List<Data> Data { get; set; } = new List<Data>();
    }
}
