/*
 * Runs the TypRozhodnuti code-list request, which CiselnikyAsync routes to the KRPZS module. The
 * service is tagged CISELNIK_TYP_ROZHODNUTI and starts from an empty payload. The constructor sets
 * a fixed purpose text, and FromXml may later replace the payload with one parsed from XML.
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
	class Service_Ciselnik_TypRozhodnuti: ServiceData<DTO_Ciselnik_TypRozhodnuti>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_TYP_ROZHODNUTI;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_TypRozhodnuti ZadostData { get; set; } = new DTO_Ciselnik_TypRozhodnuti();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_TypRozhodnuti()
		{
			// Runs after the property initializers, so ZadostInfo is already a
			// DTO_Common_ZadostInfo instance here.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// Failure returns false and stores the exception in LastException without touching
				// the payload. A null xml returns true and leaves ZadostData null.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_TypRozhodnuti>(xml);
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
