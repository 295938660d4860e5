/*
 * Exposes a health-detail payload, request context and contract resolver to the service-data base
 * class; the type is marked obsolete and not COM-visible.
 */
namespace valvivex.bradelix.KRPZS
{
    using valvivex.bradelix.DTO;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.KRP;
    using valvivex.bradelix.Modules;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Serializable, ComVisible(false), Obsolete]
    internal class Service_HealthDetail : ServiceData<DTO_Common_Health_Detail>
    {
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);

        public override DTO_Common_Health_Detail ZadostData { get; set; } = new DTO_Common_Health_Detail();

        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo((string) null);

        /// <summary>
        /// Left uninitialized, so it holds the enum's default value.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }

        /// <summary>
        /// Parses nothing and reports success even for null, so the initial empty payload stays in
        /// place.
        /// </summary>
        public override bool FromXml(string xml) => 
            true;
    }
}
