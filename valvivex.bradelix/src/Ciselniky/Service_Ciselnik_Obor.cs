/*
 * Runs the Obor code-list request. The service is tagged CISELNIK_OBOR and uses the general KRP
 * contract resolver. It starts with an empty payload, stamps a fixed purpose text on its request
 * context at construction, and lets FromXml swap the payload for one parsed from XML.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using valvivex.bradelix.KRP;

namespace valvivex.bradelix.Ciselniky
{
	[Serializable]
	[ComVisible(false)]
	class Service_Ciselnik_Obor: ServiceData<DTO_Ciselnik_Obor>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_OBOR;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_Obor ZadostData { get; set; } = new DTO_Ciselnik_Obor();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_Obor()
		{
			// Safe to dereference because the ZadostInfo initializer has already run before this
			// constructor body.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// Callers must check the return value: false means nothing was assigned and
				// LastException holds the reason, while a null xml sets the payload to null and
				// returns true.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_Obor>(xml);
			}
			catch (XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
	}
}
