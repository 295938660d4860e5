/*
 * Folder and file descriptions that serialize to both XML (lowercase element names) and JSON
 * (camelCase keys). DTO_Slozka keeps its creation date as a nullable DateTime for JSON and exposes
 * it to XML through a string wrapper that writes round-trip format and clears the date on input it
 * cannot parse. DTO_Soubor puts the file name only into XML and the file content only into JSON,
 * both under the key "soubor".
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.DU
{

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Slozka
    {
        [XmlElement(ElementName = "idslozky")]
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string SlozkaGuid { get; set; }

        /// <summary>
        /// Include means a null name is still written to JSON as "nazev": null, while the other
        /// null properties here are left out.
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Include)]
        public string Nazev { get; set; }

        [XmlElement(ElementName = "autor")]
        [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor { get; set; }

        [XmlElement(ElementName = "verzeradku")]
        [JsonProperty(PropertyName = "verzeRadku", NullValueHandling = NullValueHandling.Ignore)]
        public string VerzeRadku { get; set; }

        /// <summary>
        /// Hidden from XML, where the string wrapper below stands in for it; JSON formatting goes
        /// through DateTimeConverter.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumVytvoreni", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumVytvoreni { get; set; }

        [XmlElement(ElementName = "datumvytvoreni")]
        [JsonIgnore]
        public string DatumVytvoreniAsString
        {
            // The "o" format with invariant culture gives the same ISO 8601 text on any machine; a
            // null date yields null, so XmlSerializer omits the element.
            get => DatumVytvoreni?.ToString("o", System.Globalization.CultureInfo.InvariantCulture);
            set
            {
                // Parsing uses the current culture, and missing or unparsable text clears the date
                // instead of throwing, unlike the date setters in DTO_Zasilka_Vyhledat.
                if ((value == null) || (!DateTime.TryParse(value, out var temp)))
                {
                    DatumVytvoreni = null;
                    return;
                }
                DatumVytvoreni = temp;
            }
        }
    }


    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Soubor
    {
        /// <summary>
        /// The JSON "soubor" key belongs to SouborContent instead, so the name and the content
        /// never appear in the same format.
        /// </summary>
        [XmlElement(ElementName = "soubor")]
        [JsonIgnore]
        public string NazevSouboru { get; set; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "soubor", NullValueHandling = NullValueHandling.Ignore)]
        public string SouborContent { get; set; }

        /// <summary>
        /// Typed as object, so any assigned value is serialized as it is; DTO_Dokument sets it to
        /// null.
        /// </summary>
        [XmlElement(ElementName = "cesta")]
        [JsonProperty(PropertyName = "cesta", NullValueHandling = NullValueHandling.Ignore)]
        public object CestaKSouboru { get; set; }
    }
}
