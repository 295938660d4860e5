/*
 * Extends the person record with a residence address, a contact address, identity documents and
 * several status texts. Each of these is left out of the JSON when null.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace valvivex.bradelix.DTO
{
    [System.Serializable]
    public class DTO_PolozkyReklamace : DTO_Osoba
    {
        /// <summary>
        /// Both addresses reuse DTO_Adresa and are told apart only by their element and key names.
        /// </summary>
        [XmlElement(ElementName = "adresapobytu")]
        [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Adresa AdresaPobytu { get; set; }

        [XmlElement(ElementName = "kontaktniadresa")]
        [JsonProperty(PropertyName = "kontaktniAdresa", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Adresa KontaktniAdresa { get; set; }

        [XmlElement(ElementName = "doklady")]
        [JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Doklady Doklady { get; set; }

        [XmlElement(ElementName = "datovaschranka")]
        [JsonProperty(PropertyName = "datovaSchranka", NullValueHandling = NullValueHandling.Ignore)]
        public string DatovaSchranka { get; set; }

        [XmlElement(ElementName = "omezenisvepravnosti")]
        [JsonProperty(PropertyName = "omezeniSvepravnosti", NullValueHandling = NullValueHandling.Ignore)]
        public string OmezeniSvepravnosti { get; set; }

        [XmlElement(ElementName = "registrujicilekar")]
        [JsonProperty(PropertyName = "registrujiciLekar", NullValueHandling = NullValueHandling.Ignore)]
        public string RegistrujiciLekar { get; set; }

        /// <summary>
        /// The XML element "opravnenizbrane" and the JSON key "opraveneniZbraneMunice" differ, so
        /// each name must be changed on its own to match the format it serves.
        /// </summary>
        [XmlElement(ElementName = "opravnenizbrane")]
        [JsonProperty(PropertyName = "opraveneniZbraneMunice", NullValueHandling = NullValueHandling.Ignore)]
        public string OpraveniZbrane { get; set; }

        /// <summary>
        /// Here too the XML element is the short "zpusobilostkrizeni" and the JSON key is the long
        /// form; the property name matches neither.
        /// </summary>
        [XmlElement(ElementName = "zpusobilostkrizeni")]
        [JsonProperty(PropertyName = "zpusobilostKRizeniMotorovychVozidel", NullValueHandling = NullValueHandling.Ignore)]
        public string ZpusobilostRizeni { get; set; }
    }
}
