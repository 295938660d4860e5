/*
 * Supplies a health-detail request payload, request context and contract resolver to the
 * service-data base class; it is marked obsolete and hidden from COM.
 */
namespace valvivex.bradelix.KRP
{
    using valvivex.bradelix.DTO;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.Modules;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Serializable, Obsolete, ComVisible(false)]
    internal class Service_HealthDetail : ServiceData<DTO_Common_Health_Detail>
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);

        public override DTO_Common_Health_Detail ZadostData { get; set; } = new DTO_Common_Health_Detail();

        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo((string) null);

        /// <summary>
        /// With no initializer, the assigned service stays at the enum's default value.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }

        /// <summary>
        /// Returns true for any input, null included, without parsing, so ZadostData is never
        /// replaced here.
        /// </summary>
        public override bool FromXml(string xml) => 
            true;
    }
}
