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
    [Serializable, System.Runtime.InteropServices.ComVisible(false), XmlRoot(ElementName = "data")]
    public class DTO_KRZP_Zrusit_Odber
    {
        /// <summary>
        /// Subscription id is dropped from JSON when null. In XML the element name is all
        /// lowercase, "idsubskripce".
        /// </summary>
        private string _idSubskripce;
        /// <summary>Json serializable: idSubskripce</summary>
        [XmlElement(ElementName = "idsubskripce"), JsonProperty(PropertyName = "idSubskripce", NullValueHandling = NullValueHandling.Ignore)]
        public string IdSubskripce { get { return _idSubskripce.ToJsonValue(); } set { _idSubskripce = value; } }

        /// <summary>
        /// Subject id and subject type are written the same way as in the search and
        /// create-subscription DTOs.
        /// </summary>
        private string _subjektId;
        /// <summary>Json serializable: subjektId</summary>
        [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get { return _subjektId.ToJsonValue(); } set { _subjektId = value; } }

        /// <summary>
        /// Null leaves "subjektTyp" out of the JSON rather than sending null.
        /// </summary>
        private string _subjektTyp;
        /// <summary>Json serializable: subjektTyp</summary>
        [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get { return _subjektTyp.ToJsonValue(); } set { _subjektTyp = value; } }
    }
    #endregion DTO
}
