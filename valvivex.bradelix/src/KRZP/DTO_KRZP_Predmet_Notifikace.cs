using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.KRZP
{
    #region DTO

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Predmet_Notifikace
    {
        /// <summary>Seznam RID prácovníků</summary>
        [XmlElement(ElementName = "rid"), JsonProperty(PropertyName = "rid", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RIDList { get; set; }

        /// <summary>
        /// The getter passes the stored value through ToJsonValue while the setter stores it raw,
        /// so reading back may differ from what was set. XML and JSON use different names for this
        /// value: "id" and "predmetId".
        /// </summary>
        private string _predmetId;
        /// <summary>Json serializable: id</summary>
        [XmlElement(ElementName = "id"), JsonProperty(PropertyName = "predmetId", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetId { get { return _predmetId.ToJsonValue(); } set { _predmetId = value; } }

        private string _predmetType;
        /// <summary>Json serializable: type</summary>
        [XmlElement(ElementName = "type"), JsonProperty(PropertyName = "predmetType", NullValueHandling = NullValueHandling.Ignore)]
        public string PredmetType { get { return _predmetType.ToJsonValue(); } set { _predmetType = value; } }

        /// <summary>
        /// Parameterless constructor kept for XmlSerializer, which needs one to build the object.
        /// RIDList stays null until it is set, so JSON leaves "rid" out.
        /// </summary>
        public DTO_KRZP_Predmet_Notifikace()
        {

        }

    }
    #endregion DTO

}
