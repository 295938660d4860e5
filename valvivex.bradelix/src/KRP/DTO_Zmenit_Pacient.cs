/*
 * Extends DTO_Osoba with citizenships, an address, documents and several person details, each kept
 * in a private field behind a property. Setters store values unchanged. Most getters turn an empty
 * list, or a string that Helper.IsNotNullOrEmpty rejects, into null. With NullValueHandling.Ignore
 * those values then disappear from JSON, and XmlSerializer writes no element for them.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_Zmenit_Pacient : DTO_Osoba
    {
        /// <summary>
        /// An empty list reads back as null, so a list with zero entries produces no
        /// statniObcanstvi in JSON, the same as never setting it.
        /// </summary>
        private List<string> _obcanstvi;
        [XmlElement(ElementName = "obcanstvi")]
        [JsonProperty(PropertyName = "statniObcanstvi", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Obcanstvi { get => _obcanstvi != null && _obcanstvi.Count > 0 ? _obcanstvi : null; set => _obcanstvi = value; }

        /// <summary>
        /// The getter returns the field in either branch, so the address is passed through as
        /// given, with no emptiness check.
        /// </summary>
        private DTO_Adresa _adresa;
        [XmlElement(ElementName = "adresa")]
        [JsonProperty(PropertyName = "adresaPobytu", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_Adresa Adresa { get => _adresa != null ? _adresa : null; set => _adresa = value; }

        /// <summary>
        /// Same rule as for citizenships: zero documents read as null and are omitted.
        /// </summary>
        private List<DTO_Doklady> _doklady;
        [XmlElement(ElementName = "doklady")]
        [JsonProperty(PropertyName = "doklady", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_Doklady> Doklady { get => _doklady != null && _doklady.Count > 0 ? _doklady : null; set => _doklady = value; }

        /// <summary>
        /// When Helper.IsNotNullOrEmpty rejects the text, the getter returns null. Include then
        /// makes JSON write omezeniSvepravnosti as an explicit null instead of dropping it.
        /// </summary>
        private string _OmezeniSvepravnosti;
        [XmlElement(ElementName = "omezenisvepravnosti")]
        [JsonProperty(PropertyName = "omezeniSvepravnosti", NullValueHandling = NullValueHandling.Include)]
        public string OmezeniSvepravnosti { get => Helper.IsNotNullOrEmpty(_OmezeniSvepravnosti) ? _OmezeniSvepravnosti : null; set => _OmezeniSvepravnosti = value; }


        /// <summary>
        /// Named zpusobilostkrizeni in XML but zpusobilostKRizeniMotorovychVozidel in JSON; a
        /// rejected string reads as null and is left out of JSON.
        /// </summary>
        private string _zpusobilostRizeni;
        [XmlElement(ElementName = "zpusobilostkrizeni")]
        [JsonProperty(PropertyName = "zpusobilostKRizeniMotorovychVozidel", NullValueHandling = NullValueHandling.Ignore)]
        public string ZpusobilostRizeni { get => Helper.IsNotNullOrEmpty(_zpusobilostRizeni) ? _zpusobilostRizeni : null; set => _zpusobilostRizeni = value; }

        /// <summary>
        /// The getter returns the stored value either way, so any number, including 0, is written,
        /// and only null is omitted.
        /// </summary>
        private int? _mistoNarozeniRuinID;
        /// <summary>
        /// element ngma:mistoNarozeniRuianObecId obsahuje identifikátor obce, kde je podle údaje RPP o osobě uvedeno, že se tam narodila.
        /// </summary>
        [XmlElement(ElementName = "mistonarozeniruianobecid")]
        [JsonProperty(PropertyName = "mistoNarozeniRuianObecId", NullValueHandling = NullValueHandling.Ignore)]
        public int? MistoNarozeniRuinID { get => _mistoNarozeniRuinID != null ? _mistoNarozeniRuinID : null; set => _mistoNarozeniRuinID = value; }

        /// <summary>
        /// Text rejected by Helper.IsNotNullOrEmpty reads as null, so the country code is omitted
        /// from JSON.
        /// </summary>
        private string _mistoNarozeniZeme;
        /// <summary>
        /// element ngma:mistoNarozeniZemeKod obsahuje kód země, kde je podle údaje RPP o osobě uvedeno, že se tam narodila.
        /// </summary>
        [XmlElement(ElementName = "mistonarozenizemekod")]
        [JsonProperty(PropertyName = "mistoNarozeniZemeKod", NullValueHandling = NullValueHandling.Ignore)]
        public string MistoNarozeniZeme { get => Helper.IsNotNullOrEmpty(_mistoNarozeniZeme) ? _mistoNarozeniZeme : null; set => _mistoNarozeniZeme = value; }

        /// <summary>
        /// Same emptiness rule as the country code; rejected text becomes null and is dropped from
        /// JSON.
        /// </summary>
        private string _mistoNarozeniSvetNazev;
        /// <summary>
        /// Název státu praktického života
        /// </summary>
        [XmlElement(ElementName = "mistonarozenisvetnazev")]
        [JsonProperty(PropertyName = "mistoNarozeniSvetNazev", NullValueHandling = NullValueHandling.Ignore)]
        public string MistoNazozeniSvetNazev { get => Helper.IsNotNullOrEmpty(_mistoNarozeniSvetNazev) ? _mistoNarozeniSvetNazev : null; set => _mistoNarozeniSvetNazev = value; }
    }//class
}// valvivex.bradelix.KRP
