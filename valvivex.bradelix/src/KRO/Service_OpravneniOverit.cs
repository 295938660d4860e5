/*
 * Internal service-data class for the KRO eligibility check, bound to KRO_OPRAVNENI_OVERIT.
 * FromXml turns request XML into a DTO_KRO_Opravneni_Overit stored in ZadostData. Failures are
 * recorded in LastException and reported as false, not thrown. A
 * KRPZS_ServiceZadostDataContractResolver built with null is supplied as the contract resolver.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Xml;

namespace valvivex.bradelix.KRO
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Service_OpravneniOverit : ServiceData<DTO_KRO_Opravneni_Overit>
        , IServiceExecutor, IServiceContract, IDisposable
    {
        /// <summary>
        /// No initializer, so this is null unless something assigns it through the protected
        /// setter.
        /// </summary>
        [JsonIgnore]
        public override IRequestContext ZadostInfo { get; protected set; }

        public override bool FromXml(string xml)
        {
            // If deserialization throws, the assignment never happens and ZadostData keeps its
            // previous value, by default the empty instance below.
            try { ZadostData = this.DeserializeXml<DTO_KRO_Opravneni_Overit>(xml); }
            catch (XmlException xe)
            {
                LastException = xe;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }

            // Success also needs a non-null result, so deserialization that returns null without
            // throwing still yields false.
            return ZadostData != null;
        }

        protected override Modules.ServicesEnum AssignedService { get; set; } = Modules.ServicesEnum.KRO_OPRAVNENI_OVERIT;

        public override IServiceDataContractResolver ContractResolver { get; } 
            = new KRPZS_ServiceZadostDataContractResolver(null);

        public override DTO_KRO_Opravneni_Overit ZadostData { get; set; }
            = new DTO_KRO_Opravneni_Overit();
    }
}
