using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.DTO
{
    /// <summary>
    /// Odpovídá definici XML struktury BRADELIX.Data.0001.001.01_ci.xsd type="Common.ZasilkaType"
    /// Validuje schema oficiální schéma csezmsg_v1.7.xsd, DU.0017.headerschema.xsd, BRADELIX.DU.0001.001.xsd
    /// Upverňuje se, že je schéma předělané do minoritně odlišné struktury namespaces.
    /// </summary>
    [Serializable()]
    [ComVisibleAttribute(false)]
    public class DTO_Common_Zasilka 
    {
        private string _nazev;
        private string _popis;
        private string _autor;
        private string _poskytovatel;
        private string _pacient;

        /// <summary>
        /// Text getters pass through ToJsonValue, so XML and JSON output both see the converted
        /// value.
        /// </summary>
        [XmlElement(ElementName = "nazev")]
        [JsonProperty(PropertyName = "nazev", NullValueHandling = NullValueHandling.Ignore)]
        public string Nazev
        {
            get => _nazev.ToJsonValue(true);
            set => _nazev = value;
        }

        /// <summary>
        /// 'Musí být nastaven defaultní Popis. Jinak dojde k vyvolání chyby.
        /// </summary>
        [XmlElement(ElementName = "popis")]
        [JsonProperty(PropertyName = "popis", NullValueHandling = NullValueHandling.Ignore)]
        public string Popis
        {
            get => _popis.ToJsonValue(true);
            set => _popis = value;
        }

        // Tato hodnota se nesmí objevovat ve vstupech (na základě validace na základě kontraktu (DU.v1_7.xsd).
        /// <summary>
        /// Aktuálně se neexponuje, ale musí to nechte tady, dokud DU tuto hodnotu poskytuje
        /// </summary>
        [XmlElement(ElementName = "klasifikace")]
        [JsonProperty(PropertyName = "klasifikace", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Common_PolozkaCiselniku Klasifikace { get; set; }

        [XmlElement(ElementName = "autor")]
        [JsonProperty(PropertyName = "autor", NullValueHandling = NullValueHandling.Ignore)]
        public string Autor
        {
            get => _autor.ToJsonValue(true);
            set => _autor = value;
        }

        [XmlElement(ElementName = "poskytovatel")]
        [JsonProperty(PropertyName = "poskytovatel", NullValueHandling = NullValueHandling.Ignore)]
        public string Poskytovatel
        {
            get => _poskytovatel.ToJsonValue(true);
            set => _poskytovatel = value;
        }

        [XmlElement(ElementName = "pacient")]
        [JsonProperty(PropertyName = "pacient", NullValueHandling = NullValueHandling.Ignore)]
        public string Pacient
        {
            get => _pacient.ToJsonValue(true);
            set => _pacient = value;
        }

        [XmlElement(ElementName = "dostupnost")]
        [JsonProperty(PropertyName = "dostupnost")]
        public bool Dostupnost { get; set; } = true;
    }
}
