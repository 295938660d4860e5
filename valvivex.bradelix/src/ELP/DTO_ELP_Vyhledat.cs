/*
 * Search request that is read from XML with lowercase element names under a "data" root and
 * written out as JSON with camelCase names. String values are kept in private backing properties
 * exactly as set and are passed through ToJsonValue(true) only when read, so both serializers see
 * the transformed form. Dates and the flag are held as nullable typed values for JSON, and each
 * has a string twin that XML fills. Paging arrives in XML as a nested Strankovani element and is
 * flattened into top-level page, size, sort and order JSON properties.
 */
using valvivex.bradelix.DTO;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ELP
{

    [Serializable]
    [ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_ELP_Vyhledat
    {

        /// <summary>
        /// Backing stores for the public string properties below. They hold the raw assigned value,
        /// and the getters apply ToJsonValue(true) on every read.
        /// </summary>
        private string _Id { get; set; }
        private string _StavPosudku { get; set; }
        private string _FullText { get; set; }
        private string _Ico { get; set; }

        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string Id
        {
            get { return _Id.ToJsonValue(true); }
            set
            {
                _Id = value;
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumOd", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumOd { get; set; }

        [XmlElement(ElementName = "datumod")]
        [JsonIgnore]
        public string DatumOdAsString
        {
            // XML form of DatumOd, written as yyyy-MM-ddTHH:mm:ss with no offset. A null DatumOd
            // yields null, so XmlSerializer leaves the element out.
            get { return DatumOd?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set
            {
                // The result of TryToDateTime overwrites DatumOd. DatumDoAsString below follows
                // the same pattern for DatumDo.
                DatumOd = value.TryToDateTime();
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "datumDo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DatumDo { get; set; }

        [XmlElement(ElementName = "datumdo")]
        [JsonIgnore]
        public string DatumDoAsString
        {
            get { return DatumDo?.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set
            {
                DatumDo = value.TryToDateTime();
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "jenPlatne")]
        public bool? JenPlatne { get; set; }
        [XmlElement(ElementName = "jenplatne")]
        [JsonIgnore]
        public string jenPlatneAsString
        {
            // bool.ToString gives "True" or "False", which is lowercased here to "true" or
            // "false". The result is null when JenPlatne is unset.
            get { return JenPlatne?.ToString().ToLower(); }
            set
            {
                JenPlatne = value.ToBool();
            }
        }

        [XmlElement(ElementName = "stavposudku")]
        [JsonProperty(PropertyName = "stavPosudku", NullValueHandling = NullValueHandling.Ignore)]
        public string StavPosudku
        {
            get { return _StavPosudku.ToJsonValue(true); }
            set
            {
                _StavPosudku = value;
            }
        }

        [XmlElement(ElementName = "fulltext")]
        [JsonProperty(PropertyName = "fulltext", NullValueHandling = NullValueHandling.Ignore)]
        public string FullText
        {
            get { return _FullText.ToJsonValue(true); }
            set
            {
                _FullText = value;
            }

        }

        [XmlElement(ElementName = "ico")]
        [JsonProperty(PropertyName = "ico", NullValueHandling = NullValueHandling.Ignore)]
        public string Ico
        {
            get { return _Ico.ToJsonValue(true); }
            set
            {
                _Ico = value;
            }
        }

        [XmlIgnore]
        [JsonProperty(PropertyName = "page")]
        public int Page { get { return (Strankovani?.Page.ToInt(0)).Value; } }

        /// <summary>
        /// Like Page, but with 25 as the fallback given to ToInt.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "size")]
        public int Size { get { return (Strankovani?.Size.ToInt(25)).Value; } }

        [XmlIgnore]
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public string Sort { get { return Strankovani?.Sort; } }

        [XmlIgnore]
        [JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
        public string Order { get { return Strankovani?.Order; } }

        /// <summary>
        /// Created by default so the four paging getters above have an object to read even when the
        /// XML has no strankovani element.
        /// </summary>
        [XmlElement(ElementName = "strankovani")]
        [JsonIgnore]
        public DTO_ELP_Strankovani Strankovani { get; set; } = new DTO_ELP_Strankovani();



    }


}
