/*
 * Carries optional paging and sorting values for a request. Each property is bound to an XML
 * element and to a query parameter, and both use the same lowercase name.
 */
using valvivex.bradelix;
using valvivex.bradelix.Common;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.Common.Data
{

    [System.Serializable]
    [ComVisible(false)]
    public class DTO_QueryPages
    {
        /// <summary>
        /// Page and Size are nullable, so an absent element or parameter stays null instead of
        /// turning into zero.
        /// </summary>
        [XmlElement(ElementName = "page")]
        [QueryProperty(QueryName = "page")]
        public int? Page { get; set; }

        [XmlElement(ElementName = "size")]
        [QueryProperty(QueryName = "size")]
        public int? Size { get; set; }

        [XmlElement(ElementName = "sort")]
        [QueryProperty(QueryName = "sort")]
        public string Sort { get; set; }

        [XmlElement(ElementName = "order")]
        [QueryProperty(QueryName = "order")]
        public string Order { get; set; }
    }
}
