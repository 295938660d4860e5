/*
 * Carries paging and sorting parameters that can be written as JSON, as query parameters or as
 * XML. Page and Size are nullable ints for JSON and the query, while XML goes through their string
 * twins, so a null number produces no XML element and is also skipped in JSON.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_Common_QueryPages
    {
        [XmlIgnore()]
        [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "page")]
        public int? Page { get; set; }

        [XmlElement(ElementName = "page")]
        [JsonIgnore()]
        public string PageAsString
        {
            get => Page?.ToString();
            // Incoming XML text is converted with ToInt; SizeAsString works the same way for Size.
            set => Page = value.ToInt();
        }

        [XmlIgnore()]
        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "size")]
        public int? Size { get; set; }

        [XmlElement(ElementName = "size")]
        [JsonIgnore()]
        public string SizeAsString
        {
            get => Size?.ToString();
            set => Size = value.ToInt();
        }

        private string _sort;

        /// <summary>
        /// The raw value is kept in _sort and passed through ToJsonValue only when it is read;
        /// Order works the same way.
        /// </summary>
        [XmlElement(ElementName = "sort")]
        [JsonProperty("sort", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "sort")]
        public string Sort { get => _sort.ToJsonValue(); set => _sort = value; }

        private string _order;

        [XmlElement(ElementName = "order")]
        [JsonProperty("order", NullValueHandling = NullValueHandling.Ignore)]
        [QueryProperty(QueryName = "order")]
        public string Order { get => _order.ToJsonValue(); set => _order = value; }
    }
}
