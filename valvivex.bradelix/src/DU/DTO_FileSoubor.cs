/*
 * File reference read from XML: the element text is the path that DTO_Dokument opens, with name
 * and version as attributes, the version defaulting to 1.0.0.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace valvivex.bradelix.DU
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_FileSoubor
    {
        [XmlAttribute("nazev")]
        [JsonIgnore]
        public string Nazev { get; set; }

        [XmlText]
        public string Value { get; set; }

        [XmlAttribute("version")]
        [JsonIgnore]
        public string Version { get; set; } = "1.0.0";

    }
}
