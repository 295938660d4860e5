/*
 * Paging parameters that are used only in XML, since every member carries JsonIgnore. Sort and
 * Order are converted with ToJsonValue(true) on read.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_ELP_Strankovani
    {
        private string _sort;
        [XmlElement("sort")]
        [JsonIgnore]
        public string Sort { get => _sort.ToJsonValue(true); set => _sort = value; }


        [XmlElement("order")]
        [JsonIgnore]
        public string Order { get => _order.ToJsonValue(true); set => _order = value; }

        private string _order;

        /// <summary>
        /// Page and Size are strings, so a fresh instance serializes page 0 and size 25 without any
        /// numeric conversion.
        /// </summary>
        [XmlElement("page")]
        [JsonIgnore]
        public string Page { get; set; } = "0";


        [XmlElement("size")]
        [JsonIgnore]
        public string Size { get; set; } = "25";
    }
}
