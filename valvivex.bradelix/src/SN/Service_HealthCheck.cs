/*
 * Health-check wrapper for the notification module, built on DTO_Common_Health_Simple. It uses
 * KRP_ServiceDataContractResolver and starts with a fresh DTO_Common_ZadostInfo as its request
 * context.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SN
{
    /// <summary>
    /// Wrapper metamodulu a sluzby.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    class Service_HealthCheck : ServiceData<DTO_Common_Health_Simple>, IServiceExecutor
    {
        /// <inheritdoc/>
        protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.NOTIFIKACE_HEALTH_CHECK;

        /// <inheritdoc/>
        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

        /// <inheritdoc/>
        public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();

        /// <inheritdoc/>
        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();

        /// <inheritdoc/>
        public override bool FromXml(string xml)
        {
            // The XML argument is never read, so even a null or empty request reports success.
            return true;
        }
    }
}
