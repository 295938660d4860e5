using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Pro výstupní data XML souboru ve struktuće výstupního dokumentu nemuže být nastavena žádná hodnota jmenného prostoru. Ve specifikaci to není vynuceno, popravdě to ani překvapuje.
    /// <para>Specifikace obsahuje:</para>
    /// <para>3 UNSIGNED MESSAGE HEADER</para>
    /// <para>3.1 DOCUMENT DATA</para>
    /// <para>ÚDAJE O SOUBORU</para>
    /// <para>soubor; BIN; neomezeno;   Není uvedeno, zda je povinné. Nebude se kontrolovat.s</para>
    /// https://alfa.szrcr.cz/bradelix:main_csezschema#c_-_seznam_zakladnich_libovolnych_prvku_typy_prvku 
    /// </summary>
    [ComVisibleAttribute(false)]
    public class DTO_Common_Soubor
    {
        [XmlElement(ElementName = "soubor")]
        [Newtonsoft.Json.JsonIgnore]
        public string NazevSouboru { get; set; }

        // This doesn't belong to the Contract, only for GUI layer purposes!
        private string _souborContent;
        /// <summary>
        /// Present only in JSON, under the same "soubor" name that XML uses for the file name.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "soubor", NullValueHandling = NullValueHandling.Ignore)]
        public string SouborContent
        {
            get => _souborContent.ToJsonValue(true);
            set => _souborContent = value;
        }

        [XmlElement(ElementName = "cesta")]
        [Newtonsoft.Json.JsonProperty(PropertyName = "cesta", NullValueHandling = NullValueHandling.Ignore)]
        public object CestaKSouboru { get; set; }
    }
}
