/*
 * Holds five string request values (Id, TypSeznamu, HledanyNazev, Sort, Order) and two nullable
 * integers, Page and PageSize, under the XML root "data". Every property carries JsonIgnore, so
 * Newtonsoft's JSON output leaves all of them out. Every property except the two string proxies
 * names a query key through QueryProperty, with ChangeKeyToValue off. The integers appear in XML
 * only through those proxies.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.Modules.EZCA2
{
    /*
     * 
     *        Structure of request data passed to external program
     * 
     */

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot(ElementName = "data")]
    public class DTO_EZCA2_SPRAVA_SEZNAM
    {
        [XmlElement("externiid")]
        [JsonIgnore]
        [QueryProperty(QueryName = "ExterniIdentifikator", ChangeKeyToValue = false)]
        public string Id { get; set; }

        [XmlElement("typseznamu")]
        [JsonIgnore]
        [QueryProperty(QueryName = "TypSeznamu", ChangeKeyToValue = false)]
        public string TypSeznamu { get; set; }

        [XmlElement("hledanynazev")]
        [JsonIgnore]
        [QueryProperty(QueryName = "HledanyNazev", ChangeKeyToValue = false)]
        public string HledanyNazev { get; set; }

        [XmlElement("sort")]
        [JsonIgnore]
        [QueryProperty(QueryName = "SeraditPodle", ChangeKeyToValue = false)]
        public string Sort { get; set; }

        [XmlElement("order")]
        [JsonIgnore]
        [QueryProperty(QueryName = "SmerRazeni", ChangeKeyToValue = false)]
        public string Order { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        [QueryProperty(QueryName = "Stranka", ChangeKeyToValue = false)]
        public Nullable<int> Page { get; set; }

        [XmlElement("page")]
        [JsonIgnore]
        public string PageAsString
        {
            get
            {
                // Nullable<int>.ToString gives an empty string when Page is null and "3" when Page
                // is 3, so an unset page is written as an empty "page" element.
                return Page.ToString();
            }
            set
            {
                // Parsing goes through the ToInt helper, and that helper decides what empty or
                // non-numeric text becomes.
                Page = value.ToInt();
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        [QueryProperty(QueryName = "VelikostStranky", ChangeKeyToValue = false)]
        public Nullable<int> PageSize { get; set; }

        [XmlElement("size")]
        [JsonIgnore]
        public string PageSizeAsString
        {
            get
            {
                // Same rule as PageAsString: a null PageSize gives an empty "size" element.
                return PageSize.ToString();
            }
            set
            {
                PageSize = value.ToInt();
            }
        }
    }
}
