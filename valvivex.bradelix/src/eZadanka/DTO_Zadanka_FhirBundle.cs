/*
 * Holds the fhirbundle element that FhirBundleResolver.Resolve reads. The text is JSON, Base64 or
 * a file path, and Format plus the two template attributes decide which branch Resolve takes.
 * Every property is JsonIgnore, so this object travels only in XML.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace valvivex.bradelix.eZadanka
{
    [ComVisible(false)]
    [Serializable]
    public class DTO_Zadanka_FhirBundle
    {
        [XmlAttribute("format")]
        [JsonIgnore]
        public string Format { get; set; }

        [XmlAttribute("fhirtemplateid")]
        [JsonIgnore]
        public string FhirTemplateID { get; set; }

        [XmlAttribute("fhirtemplatexml")]
        [JsonIgnore]
        public string FhirTemplateXml { get; set; }

        private string _value;
        [XmlText]
        [JsonIgnore]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
