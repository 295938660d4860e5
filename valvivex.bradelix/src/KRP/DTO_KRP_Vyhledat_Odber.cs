/*
 * Subscription search request under a "data" XML root. VsechnySubskripce defaults to true and is
 * sent as a bool in JSON and as text under <hledatvse> in XML. The other filters are strings held
 * in backing fields and read through ToJsonValue, plus an optional list of predmet items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRP
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_KRP_Vyhledat_Odber
    {
        private string _idSubskripce;
        private string _kanalTyp;
        private string _subjektId;
        private string _subjektTyp;

        /// <summary>
        /// A new instance searches all subscriptions unless the flag is cleared. Being a bool, it
        /// is always written to JSON.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "vsechnySubskripce")]
        public bool VsechnySubskripce { get; set; } = true;

        [XmlElement(ElementName = "hledatvse")]
        [JsonIgnore]
        public string VsechnySubskripceStr { get => VsechnySubskripce.ToString().ToLower(); set => VsechnySubskripce = value.ToBool(); }

        [XmlElement(ElementName = "idsubskripce")]
        [JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
        public string IdSubskripce { get => _idSubskripce.ToJsonValue(); set => _idSubskripce = value; }

        /// <summary>
        /// XML writes each item as a repeated &lt;predmet&gt; element. JSON writes the list under
        /// the key "predmetId" and omits it when the list is null.
        /// </summary>
        [XmlElement(ElementName = "predmet")]
        [JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_KRP_Notifikace_Zadost_Predmet> PredmetList { get; set; }

        /// <summary>
        /// NullValueHandling.Include makes "kanalTyp" appear in JSON as null whenever the getter
        /// returns null, whereas the neighbouring fields are dropped.
        /// </summary>
        [XmlElement(ElementName = "kanaltyp")]
        [JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
        public string KanalTyp { get => _kanalTyp.ToJsonValue(); set => _kanalTyp = value; }

        [XmlElement(ElementName = "subjektid")]
        [JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get => _subjektId.ToJsonValue(); set => _subjektId = value; }

        [XmlElement(ElementName = "subjekttyp")]
        [JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get => _subjektTyp.ToJsonValue(); set => _subjektTyp = value; }
    }
}
