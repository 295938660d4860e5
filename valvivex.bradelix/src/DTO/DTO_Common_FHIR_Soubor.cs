using valvivex.bradelix.Helpers;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Pro výstupní data XML souboru ve struktuře výstupního dokumentu nemůže být nastavena žádná hodnota jmenného prostoru. Ve specifikaci to není vynuceno, popravdě ani překvapuje.
    /// </summary>
    /// <remarks>
    /// Specifikace obsahuje:
    /// <para>3 UNSIGNED MESSAGE HEADER</para>
    /// <para>3.1 DOCUMENT DATA</para>
    /// <para>ÚDAJE O VÝSTUPNÍM DOKUMENTU</para>
    /// <para>souborxmldokument XML soubor kódovaný v UTF8 ve struktuře výstupního dokumentu bez XML deklarace!</para>
    /// <para>souborxml                             BIN      XML soubor kódovaný v UTF8 </para> 
    /// </remarks>
    public class DTO_Common_FHIR_Soubor
    {
        /// <summary>
        /// souborxmldokument - XML soubor kódovaný v UTF8 ve struktuře výstupního dokumentu bez XML deklarace!
        /// </summary>
        [XmlElement(ElementName = "souborxml")]
        [Newtonsoft.Json.JsonIgnore]
        public string SouborXmlZadanka { get; set; }

        /// <summary>
        /// Používá se pouze ve zpracování polí.
        /// </summary>
        [XmlElement(ElementName = "templateid")]
        [Newtonsoft.Json.JsonIgnore]
        public string TemplateName { get; set; }

        /// <summary>
        /// Používá se pouze ve zpracování polí. Může být null, pokud je v <see cref="TemplateName"/> nedefinovaná šablona.
        /// </summary>
        [XmlElement(ElementName = "templatexml")]
        [Newtonsoft.Json.JsonIgnore]
        public string TemplateXml { get; set; }
    }
}
