/*
 * Holds a health-detail payload for the service-data base class beside the code-list service in
 * this namespace; the type is marked obsolete and not COM-visible.
 */
namespace valvivex.bradelix.KRZP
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
        /// Without an initializer, the assigned service is the enum's default value.
        /// </summary>
        protected override ServicesEnum AssignedService { get; set; }

        /// <summary>
        /// Succeeds for any input without reading the argument.
        /// </summary>
        public override bool FromXml(string xml) => 
            true;
    }
}
