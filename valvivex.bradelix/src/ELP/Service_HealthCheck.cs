/*
 * Internal service-data class for the ELP health check, bound to ELP_HEALTH_CHECK through
 * AssignedService. It carries a default DTO_Common_Health_Simple request, a
 * KRP_ServiceDataContractResolver and a DTO_Common_ZadostInfo, both built with null.
 */
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{

    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>
        , IServiceExecutor, IServiceContract, IDisposable
    {
        public override bool FromXml(string xml)
        {
            // No XML is parsed: any input, including null or malformed text, reports success and
            // leaves ZadostData as its default instance.
            return true;
        }

        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_HEALTH_CHECK;

        public override valvivex.bradelix.Interfaces.IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);


        public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();

        public override IRequestContext ZadostInfo { get; protected set; }
           = new DTO_Common_ZadostInfo(null);
    }
}
