using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)
    , XmlRoot(ElementName = "data")
    ]
    public class DTO_KRZP_Hledat_Personalistika : DTO_KRZP_Pracovnik
    {
        /// <summary>
        /// The same value is named "id" in XML and "krzpid" in JSON. It is added to the name and
        /// birth-date fields inherited from DTO_KRZP_Pracovnik.
        /// </summary>
        private string _id;
        /// <summary>Json serializable: id</summary>
        [XmlElement(ElementName = "id"), JsonProperty(PropertyName = "krzpid", NullValueHandling = NullValueHandling.Ignore)]
        public string ID { get { return _id.ToJsonValue(); } set { _id = value; } }

    }
    #endregion DTO
}
