/*
 * Defines the KRPZS health-check service and the DTO describing a notification recipient.
 * Service_HealthCheck plugs into the ServiceData framework by fixing its assigned service to
 * KRPZS_HEALTH, using the KRP contract resolver and starting with an empty health request and
 * request info. DTO_KRPZS_Notifikace_Prijemce holds a URL and two flags, each flag being a bool
 * property for JSON paired with a lowercase string property for XML, so each serializer sees
 * exactly one member per flag.
 */
using System;
using valvivex.bradelix.Modules;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.DTO;
using valvivex.bradelix.KRP;
using Newtonsoft.Json;


namespace valvivex.bradelix.KRPZS
{
    /*******************************************************************************************/
    [Serializable]
    [ComVisible(false)]
    class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>, IServiceExecutor
    {
        /// <summary>
        /// The service identity is KRPZS_HEALTH even though the resolver below comes from the KRP
        /// namespace.
        /// </summary>
        protected override ServicesEnum             AssignedService { get; set; }                                           = ServicesEnum.KRPZS_HEALTH;
        /// <summary>
        /// The KRP resolver is created with null as its argument and reused for this KRPZS service.
        /// </summary>
        public override IServiceDataContractResolver ContractResolver { get; }                                              = new KRP_ServiceDataContractResolver(null);
        public override DTO_Common_Health_Simple    ZadostData { get; set; }                                                = new DTO_Common_Health_Simple();
        public override IRequestContext             ZadostInfo { get; protected set; }                                      = new DTO_Common_ZadostInfo(null);


        /// <summary>
        /// Reports success for any input, including null or empty, without reading it, so
        /// ZadostData keeps its default-constructed DTO_Common_Health_Simple.
        /// </summary>
        public override bool FromXml(string xml)
        {
            return true;
        }
    }
    /*******************************************************************************************/
    [Serializable]
    [ComVisible(false)]
    public class DTO_KRPZS_Notifikace_Prijemce
    {
        private string _url;

        [XmlElement(ElementName = "url")]
        [JsonProperty(PropertyName = "url" , NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get { return _url.ToJsonValue(true); } set { _url = value; } }

        /// <summary>
        /// JSON sees the bool directly as "jenomPull" and XML sees the string form below; the
        /// default true means a recipient built without setting it is pull-only.
        /// </summary>
        [XmlIgnore]
        [JsonProperty(PropertyName = "jenomPull")]
        public bool OnlyPull { get; set; } = true;
        /// <summary>
        /// bool.ToString gives "True" or "False", lowered here to "true" or "false"; the setter
        /// converts back through ToBool.
        /// </summary>
        [XmlElement(ElementName = "jenompull")]
        [JsonIgnore]
        public string OnlyPullStr { get { return OnlyPull.ToString().ToLower(); } set { OnlyPull = value.ToBool(); } }


        [XmlIgnore]
        [JsonProperty(PropertyName = "pouzitDefaultniURL")]
        public bool OnlyDefaultUrl { get; set; } = false;
        /// <summary>
        /// Same pairing as OnlyPull: the element "pouzitdefaultniurl" carries "true" or "false",
        /// and its default is "false".
        /// </summary>
        [XmlElement(ElementName = "pouzitdefaultniurl")]
        [JsonIgnore]
        public string OnlyDefaultUrlStr { get { return OnlyDefaultUrl.ToString().ToLower(); } set { OnlyDefaultUrl = value.ToBool(); } }
    }
    /*******************************************************************************************/
}
