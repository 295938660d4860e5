using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Common;

namespace valvivex.bradelix.TermX
{
    /// <summary>
    /// Query of the terminology server: the code list (kod) and the page; both travel in the query string.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_TermX_Dotaz
    {
        [XmlElement(ElementName = "kod"), JsonIgnore]
        [QueryProperty(QueryName = "kod")]
        public string Kod { get; set; }

        [XmlElement(ElementName = "page"), JsonIgnore]
        [QueryProperty(QueryName = "page")]
        public int? Page { get; set; }

        [XmlElement(ElementName = "size"), JsonIgnore]
        [QueryProperty(QueryName = "size")]
        public int? Size { get; set; }
    }
}
