/*
 * Defines the request objects for the ELP calls grouped under ZALOZIT, OPRAVNENI, PDF, VYHLEDAT,
 * ZMENIT and ZNEPLATNIT, and each carries attributes for both XmlSerializer and Newtonsoft JSON.
 * Most serialized members have two names: a lowercase XML element and a camelCase JSON key. The
 * two sides do not always send the same members. Dates, flags and paging are held as typed values
 * but pass through string proxy properties in XML. Members tagged HeaderProperty, PathProperty,
 * QueryProperty or IdProperty are kept out of the JSON body and marked for other parts of the
 * request. DTO_RidickeOpravneni holds the body shared by the create and change types.
 */
using valvivex.bradelix.CommonData;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP.driver
{
    #region ZALOZIT
    /// <summary>
    /// Members with NullValueHandling.Include are written to JSON as explicit nulls when unset, so
    /// rid, krzpId, typAkce, stavPosudku, druhProhlidky, druhPosudku, datumVystaveni and
    /// zpusobilosti always appear as keys. The Ignore members odbornostLekare, platnostDo and
    /// opakovanyPosudekId are dropped when null.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_RidickeOpravneni : DTO_HeaderItems
    {
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Include)]
        public string RID { get; set; }

        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(PropertyName = "krzpId", NullValueHandling = NullValueHandling.Include)]
        public string KrzpId { get; set; }

        [XmlElement(ElementName = "typakce")]
        [JsonProperty(PropertyName = "typAkce", NullValueHandling = NullValueHandling.Include)]
        public DTO_CiselnikValue TypAkce { get; set; }

        /// <summary>
        /// The JSON key odbornostLekare differs from the XML element odbornost.
        /// </summary>
        [XmlElement(ElementName = "odbornost")]
        [JsonProperty(PropertyName = "odbornostLekare", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Odbornost { get; set; }

        [XmlElement(ElementName = "stavposudku")]
        [JsonProperty(PropertyName = "stavPosudku", NullValueHandling = NullValueHandling.Include)]
        public DTO_CiselnikValue StavPosudku { get; set; }

        [XmlElement(ElementName = "druhprohlidky")]
        [JsonProperty(PropertyName = "druhProhlidky", NullValueHandling = NullValueHandling.Include)]
        public DTO_CiselnikValue DruhProhlidky { get; set; }

        [XmlElement(ElementName = "druhposudku")]
        [JsonProperty(PropertyName = "druhPosudku", NullValueHandling = NullValueHandling.Include)]
        public DTO_CiselnikValue DruhPosudku { get; set; }

        /// <summary>
        /// Hidden from both serializers; datumvystaveni/datumVystaveni is carried by the string
        /// proxy below.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DateTime? DatumVystaveni { get; set; } = null;

        /// <summary>
        /// The getter writes the date only and drops any time of day. The setter turns null or
        /// empty text into null. Any other text goes to DateTime.Parse under the current culture,
        /// which throws FormatException on unreadable input, and that exception escapes the
        /// deserialization.
        /// </summary>
        [XmlElement(ElementName = "datumvystaveni")]
        [JsonProperty(PropertyName = "datumVystaveni", NullValueHandling = NullValueHandling.Include)]
        public string DatumVystaveniAsString { get { return DatumVystaveni?.ToString("yyyy-MM-dd"); } set { DatumVystaveni = string.IsNullOrEmpty(value) ? null : (DateTime?)DateTime.Parse(value); } }

        [XmlIgnore]
        [JsonIgnore]
        public DateTime? PlatnostDo { get; set; } = null;

        /// <summary>
        /// Reads and writes PlatnostDo with the same yyyy-MM-dd format and DateTime.Parse rules as
        /// DatumVystaveniAsString. Unlike that proxy, it is omitted from JSON when null.
        /// </summary>
        [XmlElement(ElementName = "platnostdo")]
        [JsonProperty(PropertyName = "platnostDo", NullValueHandling = NullValueHandling.Ignore)]
        public string PlatnostOdAsString { get { return PlatnostDo?.ToString("yyyy-MM-dd"); } set { PlatnostDo = string.IsNullOrEmpty(value) ? null : (DateTime?)DateTime.Parse(value); } }

        [XmlElement(ElementName = "opakovanyposudekid")]
        [JsonProperty(PropertyName = "opakovanyPosudekId", NullValueHandling = NullValueHandling.Ignore)]
        public string OpakovanyPosudekId { get; set; }

        /// <summary>
        /// Starts as an empty list, so JSON gets an empty array rather than null unless something
        /// assigns null.
        /// </summary>
        [XmlElement(ElementName = "zpusobilosti")]
        [JsonProperty(PropertyName = "zpusobilosti", NullValueHandling = NullValueHandling.Include)]
        public List<DTO_RidicskeOpravneni_Zpusobilosti> Zpusobilosti { get; set; } = new List<DTO_RidicskeOpravneni_Zpusobilosti>();
    }
    /// <summary>
    /// One entry of zpusobilosti. Every member is omitted from JSON when null, and the three lists
    /// have no initializer, so they start out null rather than empty.
    /// </summary>
    public class DTO_RidicskeOpravneni_Zpusobilosti
    {
        [XmlElement(ElementName = "skupinazadatelridic")]
        [JsonProperty(PropertyName = "skupinaZadateleRidic", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue SkupinaZadatelRidic { get; set; }

        [XmlElement(ElementName = "skupinyridicskehoopravneni")]
        [JsonProperty(PropertyName = "skupinyRidicskehoOpravneni", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_RidicskeSkupiny> RidicskeSkupiny { get; set; }

        [XmlElement(ElementName = "vysledek")]
        [JsonProperty(PropertyName = "vysledek", NullValueHandling = NullValueHandling.Ignore)]
        public DTO_CiselnikValue Vysledek { get; set; }

        [XmlElement(ElementName = "harmonizovanekody")]
        [JsonProperty(PropertyName = "harmonizovaneKody", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_HarmonizovanyKod> HarmonizovaneKody { get; set; }

        [XmlElement(ElementName = "narodnikody")]
        [JsonProperty(PropertyName = "narodniKody", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_NarodniKod> NarodniKody { get; set; }
    }
    /// <summary>
    /// Id and Version stay out of the JSON body and are tagged as the request headers id and
    /// If-Match. In HTTP, If-Match makes a request conditional on the resource's current entity
    /// tag.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zalozit_ELP : DTO_RidickeOpravneni
    {
        [XmlElement(ElementName = "id")]
        [JsonIgnore]
        [Common.HeaderProperty(HeaderKey = "id")]
        public string Id { get; set; }

        /// <summary>
        /// The XML element verze supplies the If-Match value.
        /// </summary>
        [XmlElement(ElementName = "verze")]
        [JsonIgnore]
        [Common.HeaderProperty(HeaderKey = "If-Match")]
        public string Version { get; set; }
    }
    #endregion

    #region OPRAVNENI
    /// <summary>
    /// Both members are omitted from JSON when null. The JSON key here is all-lowercase krzpid,
    /// unlike krzpId in DTO_RidickeOpravneni.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_ELP_RO_Opravneni : DTO_HeaderItems
    {
        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string ICO { get; set; }

        [XmlElement(ElementName = "krzpid")]
        [JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string KrzpId { get; set; }
    }
    #endregion

    #region PDF
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Nacist_PDF_ELP : DTO_HeaderItems
    {
        /// <summary>
        /// Read from XML idposudku but never sent in JSON; PathProperty tags it for the request
        /// path under the name id.
        /// </summary>
        [XmlElement(ElementName = "idposudku")]
        [JsonIgnore]
        [Common.PathProperty(PathName = "id")]
        public string Id { get; set; }
    }
    #endregion

    #region VYHLEDAT
    /// <summary>
    /// Paging block read from the strankovani XML element. Every member is JsonIgnore, and
    /// DTO_Vyhledat_ELP exposes these values again as top-level page, size, sort and order JSON
    /// keys.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class DTO_Strankovani_ELP
    {
        private string _sort { get; set; }

        /// <summary>
        /// Page and Size are kept as strings with defaults 0 and 25. DTO_Vyhledat_ELP converts them
        /// with Helper.ToInt and falls back to the same numbers.
        /// </summary>
        [XmlElement(ElementName = "page")]
        [JsonIgnore]
        public string Page { get; set; } = "0";

        [XmlElement(ElementName = "size")]
        [JsonIgnore]
        public string Size { get; set; } = "25";

        /// <summary>
        /// Reads go through Helper.ToJsonValue, so what a serializer sees can differ from what was
        /// assigned, while _sort keeps the raw text. Order works the same way.
        /// </summary>
        [XmlElement(ElementName = "sort")]
        [JsonIgnore]
        public string Sort { get => Helpers.Helper.ToJsonValue(_sort, true); set { _sort = value; } }

        private string _order { get; set; }

        [XmlElement(ElementName = "order")]
        [JsonIgnore]
        public string Order { get => Helpers.Helper.ToJsonValue(_order, true); set { _order = value; } }
    }
    /// <summary>
    /// Search request that does not derive from DTO_HeaderItems. Typed members carry the JSON form
    /// and string proxies carry the XML form. Paging is nested in XML but flattened in JSON.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Vyhledat_ELP
    {
        /// <summary>
        /// The C# name is Id, but both XML and JSON use rid.
        /// </summary>
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid")]
        public string Id { get; set; }

        /// <summary>
        /// JSON output goes through DateTimeConverter, and the key is left out when the value is
        /// null.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "datumOd", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; } = null;

        /// <summary>
        /// The XML form keeps the time to the second, unlike the date-only proxies of
        /// DTO_RidickeOpravneni. Parsing goes through Helper.TryToDateTime instead of
        /// DateTime.Parse.
        /// </summary>
        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        public string DatumOdAsString { get { return DatumOd?.ToString("yyyy-MM-ddTHH:mm:ss"); } set { DatumOd = Helpers.Helper.TryToDateTime(value, null); } }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumDo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumDo { get; set; } = null;

        [XmlElement(ElementName = "datumdo")]
        [JsonIgnore]
        public string DatumDoAsString { get { return DatumDo?.ToString("yyyy-MM-ddTHH:mm:ss"); } set { DatumDo = Helpers.Helper.TryToDateTime(value, null); } }

        [XmlIgnore]
        [JsonProperty(PropertyName = "jenPlatne")]
        public bool? JenPlatne { get; set; } = null;

        /// <summary>
        /// ToString on a null bool? gives an empty string, so XML gets empty text for an unset flag
        /// and "true" or "false" otherwise. JenPlatne sets no null handling, so JSON writes
        /// jenPlatne as null when it is unset.
        /// </summary>
        [XmlElement(ElementName = "jenplatne")]
        [JsonIgnore]
        public string jenPlatneAsString { get { return JenPlatne.ToString().ToLower(); } set { JenPlatne = Helpers.Helper.ToBool(value); } }

        private string _stavPosudku { get; set; }

        /// <summary>
        /// Like FullText and Ico, the getter returns Helper.ToJsonValue of the stored field. JSON
        /// drops the key when that result is null.
        /// </summary>
        [XmlElement(ElementName = "stavposudku")]
        [JsonProperty(PropertyName = "stavPosudku", NullValueHandling = NullValueHandling.Ignore)]
        public string StavPosudku { get => Helpers.Helper.ToJsonValue(_stavPosudku, true); set { _stavPosudku = value; } }

        /// <summary>
        /// Fulltext vyhledávání
        /// </summary>
        private string _fullText { get; set; }

        [XmlElement(ElementName = "fulltext")]
        [JsonProperty(PropertyName = "fulltext", NullValueHandling = NullValueHandling.Ignore)]
        public string FullText { get => Helpers.Helper.ToJsonValue(_fullText, true); set { _fullText = value; } }

        private string _ico { get; set; }

        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico { get => Helpers.Helper.ToJsonValue(_ico, true); set { _ico = value; } }

        [XmlElement(ElementName = "strankovani")]
        [JsonIgnore]
        public DTO_Strankovani_ELP Strankovani { get; set; } = new DTO_Strankovani_ELP();

        /// <summary>
        /// JSON-only and read-only. The ?? 0 covers a null Strankovani or a null ToInt result, so
        /// input without strankovani still sends page 0. Size works the same way with 25.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "page")]
        public int Page { get => Helpers.Helper.ToInt(this.Strankovani?.Page, 0) ?? 0; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "size")]
        public int Size { get => Helpers.Helper.ToInt(this.Strankovani?.Size, 25) ?? 25; }

        /// <summary>
        /// Delegates to the nested getter, where the ToJsonValue conversion happens. A null
        /// Strankovani gives null, and the key is then dropped.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public string Sort { get => this.Strankovani?.Sort; }

        [XmlIgnore]
        [JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
        public string Order { get => this.Strankovani?.Order; }
    }
    #endregion

    #region ZMENIT
    /// <summary>
    /// Same body as creation. The id comes from XML idposudku and is tagged as the query parameter
    /// id, while verzeposudku supplies If-Match.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zmenit_ELP : DTO_RidickeOpravneni
    {
        [XmlElement(ElementName = "idposudku")]
        [JsonIgnore]
        [Common.QueryProperty(QueryName = "id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "verzeposudku")]
        [JsonIgnore]
        [Common.HeaderProperty(HeaderKey = "If-Match")]
        public string Version { get; set; }
    }
    #endregion

    #region ZNEPLATNIT
    /// <summary>
    /// Carries no body fields, only identifiers: idposudku is tagged by IdProperty and verzeposudku
    /// goes to the If-Match header.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("data")]
    public class DTO_Zneplatnit_ELP : DTO_HeaderItems
    {
        [XmlElement(ElementName = "idposudku")]
        [JsonIgnore]
        [Common.IdProperty()]
        public string Id { get; set; }

        [XmlElement(ElementName = "verzeposudku")]
        [JsonIgnore]
        [Common.HeaderProperty(HeaderKey = "If-Match")]
        public string Version { get; set; }
    }
    #endregion
}
