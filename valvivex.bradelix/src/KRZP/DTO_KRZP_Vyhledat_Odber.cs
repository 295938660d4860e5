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
    public class DTO_KRZP_Vyhledat_Odber
    {
        /// <summary>
        /// All three filters are dropped from JSON when null. XML uses the lowercase names
        /// kanaltyp, subjektid and subjekttyp.
        /// </summary>
        private string _kanalTyp;
        /// <summary>Json serializable: kanalTyp</summary>
        [XmlElement(ElementName = "kanaltyp"), JsonProperty(PropertyName = "kanalTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string KanalTyp { get { return _kanalTyp.ToJsonValue(); } set { _kanalTyp = value; } }

        /// <summary>
        /// Subject id and subject type are read the same way as the channel type: the raw value is
        /// stored and ToJsonValue is applied when it is read.
        /// </summary>
        private string _subjektId;
        /// <summary>Json serializable: subjektId</summary>
        [XmlElement(ElementName = "subjektid"), JsonProperty(PropertyName = "subjektId", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektId { get { return _subjektId.ToJsonValue(); } set { _subjektId = value; } }

        private string _subjektTyp;
        /// <summary>Json serializable: subjektTyp</summary>
        [XmlElement(ElementName = "subjekttyp"), JsonProperty(PropertyName = "subjektTyp", NullValueHandling = NullValueHandling.Ignore)]
        public string SubjektTyp { get { return _subjektTyp.ToJsonValue(); } set { _subjektTyp = value; } }
    }
    #endregion DTO
}
