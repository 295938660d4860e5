/*
 * Supplies a health-detail request payload to the service-data base class; the type is marked
 * obsolete and not visible to COM.
 */
namespace valvivex.bradelix.DU
{
    using valvivex.bradelix.DTO;
    using valvivex.bradelix.Interfaces;
    using valvivex.bradelix.KRP;
    using valvivex.bradelix.Modules;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false), Obsolete, Serializable]
    internal class Service_HealthDetail : ServiceData<DTO_Common_Health_Detail>
    {
        /// <summary>
        /// Set to false rather than left null, so the nullable flag gives a definite answer that no
        /// audit log is needed.
        /// </summary>
        public override bool? AuditLogRequired { get; protected set; } = false;

        public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);

        public override DTO_Common_Health_Detail ZadostData { get; set; } = new DTO_Common_Health_Detail();

        public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo((string) null);

        /// <summary>
        /// Ignores the XML and returns true for any input, so ZadostData keeps the empty instance
        /// created at construction.
        /// </summary>
        public override bool FromXml(string xml) => 
            true;
    }
}
