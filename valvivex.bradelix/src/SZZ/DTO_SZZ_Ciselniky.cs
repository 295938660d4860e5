/*
 * Two request DTOs built on DTO_Common_HeaderItems, both with XML root data. DTO_SZZ_Ciselniky
 * adds Kod, and DTO_Ciselniky_Reindex adds nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_SZZ_Ciselniky : DTO.DTO_Common_HeaderItems
    {
        /// <summary>
        /// Kod is excluded from JSON. It exists only as an XML element and as a PathProperty named
        /// kod.
        /// </summary>
        [XmlElement(ElementName = "kod")]
        [JsonIgnore]
        [PathProperty(PathName = "kod")]
        public string Kod { get; set; }
    }

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Ciselniky_Reindex:DTO.DTO_Common_HeaderItems
    { }
}
