/*
 * Carries a request to create a notification subscription: the channel endpoint and type, a
 * default-URL switch, and the subject's id and type. Each string is kept raw in a private field
 * and read back through ToJsonValue. The XML root is data, and element names are lowercase forms
 * of the JSON keys. The default-URL flag is a bool for JSON with a string twin for XML, whose
 * getter uses bool.ToString(), so true is written as True.
 */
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
    public class DTO_KRZP_Zalozit_Odber
    {
        /// <summary>
        /// Endpoint of the subscription channel; it is left out of the JSON when the getter yields
        /// null.
        /// </summary>
        private string _kanalEndpoint;
        /// <summary>Json serializable: kanalEndpoint</summary>
        [XmlElement(ElementName = "kanalendpoint"), JsonProperty(PropertyName = "kanalEndpoint", NullValueHandling = NullValueHandling.Ignore)]
        public string KanalEndpoint { get { return _kanalEndpoint.ToJsonValue(); } set { _kanalEndpoint = value; } }

        /// <summary>
        /// Unlike the other strings here, kanalTyp uses NullValueHandling.Include. The key is
        /// therefore always written to JSON, as null when the getter yields null.
        /// </summary>
        private string _kanalTyp;
        /// <summary>Json serializable: kanalTyp</summary>
        [XmlElement(ElementName = "kanaltyp"), JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Include)]
        public string KanalTyp { get { return _kanalTyp.ToJsonValue(); } set { _kanalTyp = value; } }

        /// <summary>Json serializable: PouzitDefaultniURL</summary>
        [XmlIgnore,JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool PouzitDefaultniURL { get; set; }

        /// <summary>XmlSerializer.PouzitDefaultniURL</summary>
        [XmlElement(ElementName = "pouzitdefaultniurl"), JsonIgnore]
        public string PouzitDefaultniURLAsString { get { return PouzitDefaultniURL.ToString(); } set { PouzitDefaultniURL = value.ToBool(); } }

        /// <summary>
        /// Identifier of the subject the subscription is created for; it is omitted from the JSON
        /// when null.
        /// </summary>
        private string _subjektId;
        /// <summary>Json serializable: subjektId</summary>
        [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get { return _subjektId.ToJsonValue(); } set { _subjektId = value; } }

        /// <summary>
        /// Type of that subject, kept beside subjektId; it is also omitted from the JSON when null.
        /// </summary>
        private string _subjektTyp;
        /// <summary>Json serializable: subjektTyp</summary>
        [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get { return _subjektTyp.ToJsonValue(); } set { _subjektTyp = value; } }
    }
    #endregion DTO
}
