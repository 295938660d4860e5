/*
 * Adds a code to the inherited header items for XML under root element data.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ;

[Serializable]
[ComVisible(false)]
[XmlRoot(ElementName = "data")]
public class DTO_Ciselniky : DTO_HeaderItems
{
    /// <summary>
    /// JsonIgnore keeps Kod out of JSON, so it is written only as XML element kod.
    /// </summary>
    [XmlElement(ElementName = "kod")]
    [JsonIgnore]
    [PathProperty(PathName = "kod")]
    public string Kod { get; set; }
}
