/*
 * Handles creation of a KRPZS notification subscription and is built like the search and cancel
 * services. FromXml parses the XML, errors go to LastException with a false result, and a null
 * parse also fails. Only the DTO type and the ServicesEnum value set it apart from them.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace valvivex.bradelix.KRPZS
{
    [Serializable]
    [ComVisible(false)]
    class Service_ZalozitOdber : ServiceData<DTO_KRPZS_Zalozit_Odber>
                                    , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                // The assignment happens only on success, so a failed parse leaves the earlier
                // ZadostData in place.
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Zalozit_Odber>(xml);
            }
            catch (System.Xml.XmlException ex)
            {
                this.LastException = ex;
                return false;
            }
            catch (Exception ex)
            {
                this.LastException = ex;
                return false;
            }
            return this.ZadostData != null;
        }

        /// <summary>
        /// Selects the service started for this instance; JsonIgnore keeps it and the resolver out
        /// of serialized JSON.
        /// </summary>
        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } 
                                                    = ServicesEnum.KRPZS_NOTIFIKACE_ZALOZIT_ODBER;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                    = new KRPZS_ServiceDataContractResolver();

        [JsonProperty(PropertyName = "zadostData")]
        public override DTO_KRPZS_Zalozit_Odber ZadostData { get; set; } 
                                                    = new DTO_KRPZS_Zalozit_Odber();
        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } 
                                                    = new DTO.DTO_Common_ZadostInfo();
    }
}
