/*
 * Search request on top of the shared header items, with an optional rid, the JenPlatne flag,
 * sorting and paging. Each value has a JSON form and an XML form. Non-string values are
 * XML-ignored and reach XML through string shadow properties that convert on get and set.
 */
using valvivex.bradelix;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Marked obsolete, pointing callers to the separate Prevence and Screeningy modules.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
    public class DTO_SZZ_ZZ_Vyhledat : DTO_Common_HeaderItems
    {
        private string _rid;
        [XmlElement(ElementName = "rid")]
        [JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public string RID
        {
            get
            {
                return _rid.ToJsonValue();
            }

            set
            {
                _rid = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "jenplatne")]
        [JsonIgnore]
        public string JenPlatneAsString
        {
            get
            {
                // bool.ToString writes "True" or "False" with a capital first letter, and that
                // text is what the XML element carries.
                return JenPlatne.ToString();
            }
            set
            {
                JenPlatne = value.ToBool();
            }
        }

        /// <summary>
        /// Defaults to true, and XmlSerializer calls the setter only when the element is present,
        /// so a request that leaves the flag out keeps it true.
        /// </summary>
        [JsonProperty(PropertyName = "jenPlatne", NullValueHandling = NullValueHandling.Ignore)]
        [XmlIgnore()]
        public bool JenPlatne { get; set; } = true;


        private string _sort;
        [XmlElement(ElementName = "sort")]
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public string Sort
        {
            get
            {
                return _sort.ToJsonValue();
            }

            set
            {
                _sort = value;
            }
        }


        /// <summary>
        /// Sort and Order are stored as given; nothing here checks them against known field names
        /// or directions.
        /// </summary>
        private string _order;
        [XmlElement(ElementName = "order")]
        [JsonProperty(PropertyName = "order", NullValueHandling = NullValueHandling.Ignore)]
        public string Order
        {
            get
            {
                return _order.ToJsonValue();
            }
            set
            {
                _order = value;
            }
        }

        /// <summary>
        /// Page and Size are plain ints with no null handling, so JSON always carries them, as 0
        /// when the caller never set them.
        /// </summary>
        [JsonProperty(PropertyName = "page")]
        [XmlIgnore()]
        public int Page { get; set; }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "page")]
        [JsonIgnore]
        public string PageAsString
        {
            get
            {
                return Page.ToString();
            }
            set
            {
                Page = value.ToInt(0).Value;
            }
        }


        [JsonProperty(PropertyName = "size")]
        [XmlIgnore()]
        public int Size { get; set; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(ElementName = "size")]
        [JsonIgnore]
        public string SizeAsString
        {
            get
            {
                return Size.ToString();
            }
            set
            {
                Size = value.ToInt(0).Value;
            }
        }

    }
}
