/*
 * Search request carrying only an id, with data as its XML root. The id is serialized as the id
 * element in XML but under the krzpid key in JSON.
 */
using System;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.KRZP
{
    [Serializable, System.Runtime.InteropServices.ComVisible(false)
    , XmlRoot(ElementName = "data")
    ]
    public class DTO_KRZP_Hledat
    {
        /// <summary>
        /// Holds the id exactly as set; the ID getter returns it only after passing it through
        /// ToJsonValue.
        /// </summary>
        private string _id;
        /// <summary>Json serializable: id</summary>
        [XmlElement(ElementName = "id"), JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string ID { get { return _id.ToJsonValue(); } set { _id = value; } }

    }
}
