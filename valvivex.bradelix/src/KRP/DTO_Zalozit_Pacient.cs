using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP

{
    /// <summary>
    /// New patient: DTO_Osoba fields plus identifiers, citizenship, address, documents, mother and
    /// birthplace.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zalozit_Pacient : DTO_Osoba
    {

        /// <summary>
        /// Each AIFO item becomes a repeated "aifo" XML element.
        /// </summary>
        [XmlElement(ElementName = "aifo")]
        [JsonProperty(PropertyName = "aifo", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_IFO> Aifo { get; set; }

        /// <summary>
        /// Without NullValueHandling this follows the serializer's setting, so by default null is
        /// written as "statniObcanstvi": null.
        /// </summary>
        [XmlElement(ElementName = "obcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi")]
        public List<string> Obcanstvi { get; set; }

        /// <summary>
        /// JSON uses "adresa" here, while DTO_Zmenit_Pacient uses "adresaPobytu" for the same XML
        /// element.
        /// </summary>
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresa", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Adresa Adresa { get; set; }

        [XmlElement(ElementName = "doklady")]
        [JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Doklady> Doklady { get; set; }

        [XmlElement(ElementName = "matka")]
        [JsonProperty(PropertyName = "matka", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Matka Matka { get; set; }

        /// <summary>
        /// element ngma:mistoNarozeniRuianObecId obsahuje identifikátor obce, kde je podle údaje RPP o osobě uvedeno, že se tam narodila.
        /// </summary>
        [XmlElement(ElementName = "mistonarozeniruianobecid")]
        [JsonProperty(PropertyName = "mistoNarozeniRuianObecId", NullValueHandling = NullValueHandling.Ignore)]
        public int? MistoNarozeniRuinID { get; set; }
        /// <summary>
        /// element ngma:mistoNarozeniZemeKod obsahuje kód země, kde je podle údaje RPP o osobě uvedeno, že se tam narodila.
        /// </summary>
        [XmlElement(ElementName = "mistonarozenizemekod")]
        [JsonProperty(PropertyName = "mistoNarozeniZemeKod", NullValueHandling = NullValueHandling.Ignore)]
        public string MistoNarozeniZeme { get; set; }
        /// <summary>
        /// Název státu praktického života
        /// </summary>
        [XmlElement(ElementName = "mistonarozenisvetnazev")]
        [JsonProperty(PropertyName = "mistoNarozeniSvetNazev", NullValueHandling = NullValueHandling.Ignore)]
        public string MistoNazozeniSvetNazev { get; set; }

    }//class
}// valvivex.bradelix.KRP
