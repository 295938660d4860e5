using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Získáno z DK_Dokument.HslConvert.pas
    /// </summary>
    [Serializable()]
    [ComVisibleAttribute(false)]
    public class DTO_Common_DokumentSoubor
    {
        private string _value;

        [XmlAttribute("nazev")]
        [Newtonsoft.Json.JsonIgnore]
        public string Nazev
        {
            get;
            set;
        }

        [XmlText()]
        public string Value
        {
            get => _value;
            // Every assigned value passes through SanitizePath, so Value never holds the raw
            // input.
            set => _value = value.SanitizePath();
        }

        /// <summary>
        /// Vyplňuje se v obálce pro konverzi dokumentu do XMLFHIR
        /// </summary>
        [XmlElement(ElementName = "fhirtemplateid")]
        [Newtonsoft.Json.JsonIgnore]
        public string FhirTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// Vyplněno v destinaci konverze ze záznamu v DU
        /// </summary>
        [XmlElement(ElementName = "fhirtemplatexml")]
        [Newtonsoft.Json.JsonIgnore]
        public string FhirTemplateXml
        {
            get;
            set;
        }

        [XmlAttribute("version")]
        [Newtonsoft.Json.JsonIgnore]
        public string Version { get; set; } = "1.0.0";
    }
}
