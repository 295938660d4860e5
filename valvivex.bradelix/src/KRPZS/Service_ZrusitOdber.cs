/*
 * Handles cancellation of a KRPZS notification subscription as a ServiceData job, built like the
 * create and search services. FromXml turns request XML into ZadostData and reports any exception
 * or null result as false, keeping the exception in LastException.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;

namespace valvivex.bradelix.KRPZS
{
    class Service_ZrusitOdber : ServiceData<DTO_KRPZS_Zrusit_Odber>
                                    , IServiceExecutor
    {
        public override Boolean FromXml(String xml)
        {
            try
            {
                this.ZadostData = this.DeserializeXml<DTO_KRPZS_Zrusit_Odber>(xml);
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
            // A null result from the deserializer also counts as failure, but LastException is not
            // updated in that case.
            return this.ZadostData != null;
        }

        [JsonIgnore]
        protected override ServicesEnum AssignedService { get; set; } 
                                                    = ServicesEnum.KRPZS_NOTIFIKACE_ZRUSIT_ODBER;
        [JsonIgnore]
        public override IServiceDataContractResolver ContractResolver { get; } 
                                                    = new KRPZS_ServiceDataContractResolver();

        /// <summary>
        /// Serialized as zadostData; zadostInfo below is dropped from JSON when null.
        /// </summary>
        [JsonProperty(PropertyName = "zadostData")]
        public override DTO_KRPZS_Zrusit_Odber ZadostData { get; set; } 
                                                    = new DTO_KRPZS_Zrusit_Odber();
        [JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
        public override IRequestContext ZadostInfo { get; protected set; } 
                                                    = new DTO.DTO_Common_ZadostInfo();
    }
}
