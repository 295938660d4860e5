/*
 * Binds the DU_HEALTH_CHECK code to a service whose request data is an empty
 * DTO_Common_Health_Simple and whose context is a new DTO_Common_ZadostInfo. It uses
 * KRP_ServiceDataContractResolver and has audit logging turned off.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.DTO;
using Newtonsoft.Json;

namespace valvivex.bradelix.DU
{
	[ComVisible(false)]
	[Serializable]
	class Service_HealthCheck : ServiceData<valvivex.bradelix.DTO.DTO_Common_Health_Simple>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.DU_HEALTH_CHECK;
		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver(null);
		public override DTO_Common_Health_Simple ZadostData { get; set; } = new DTO_Common_Health_Simple();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO_Common_ZadostInfo();
		public override bool? AuditLogRequired { get; protected set; } = false;

		public override bool FromXml(string xml)
		{
			// Nothing is parsed. Any input, including null, returns true and keeps the default
			// ZadostData, which fits the null request that DU_Services passes for health checks.
			return true;
		}
	}
}
