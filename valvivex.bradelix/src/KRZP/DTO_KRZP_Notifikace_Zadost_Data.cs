using System;
using System.Collections.Generic;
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
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Notifikace_Zadost_Data
    {
        /// <summary>Seznam přurčených předmětů</summary>
        [XmlElement(ElementName = "predmet"), JsonProperty(PropertyName = "predmet", NullValueHandling = NullValueHandling.Ignore)]
        public List<DTO_KRZP_Notifikace_Zadost_Predmet> PredmetList { get; set; }

    }

    /// <summary>
    /// DTO: Data Transfer Object for KRZP_Poziadavek elements that belongs to the request and need to applied for the incomming notification response.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ComVisible(false)]
    public class DTO_KRZP_Notifikace_Zadost_Predmet
    {
        /// <summary>Json serializable: pracovnikid</summary>
        [XmlIgnore, JsonProperty(PropertyName = "pracovnikid", NullValueHandling = NullValueHandling.Ignore)]
        public int RID { get; set; }

        /// <summary>XSD serializable: pracovnikid</summary>
        [XmlElement(ElementName = "pracovnikid"), JsonIgnore]
        public string RIDString { get { return this.RID.ToString(); } set { RID = value.ToInt(0).Value; } }

    }

    #endregion DTO

}
