/*
 * Input for fetching one consignment, read from a "data" XML root; both fields stay out of JSON,
 * and the id is tagged with IdProperty.
 */
using System;
using Newtonsoft.Json;
using valvivex.lib;
using System.Xml.Serialization;
using System.Windows.Forms;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.DU
{
    #region typed

    [Serializable()]
    [XmlRoot("data")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Zasilka_Dej
    {
        [XmlElement(ElementName = "idzasilky")]
        [JsonIgnore]
        [IdProperty]
        public string ZasilkaID { get; set; }

        [JsonIgnore]
        [XmlElement(ElementName = "obsah")]
        public string Obsah { get; set; }
    }
    #endregion
}
