/*
 * Runs the TypVykonuPovolani code-list request through the general KRP contract resolver, with
 * audit logging off. The object starts with an empty payload and a constructor-set purpose text on
 * its request context. FromXml replaces the payload and signals failure by returning false.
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
	class Service_Ciselnik_TypVykonuPovolani: ServiceData<DTO_Ciselnik_TypVykonuPovolani>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_TYP_VYKONU_POVOLANI;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_TypVykonuPovolani ZadostData { get; set; } = new DTO_Ciselnik_TypVykonuPovolani();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_TypVykonuPovolani()
		{
			// Initializers precede the constructor body, so ZadostInfo is non-null when Ucel is
			// written.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// A parse error keeps the existing payload and records the exception in
				// LastException. A null xml clears the payload and still counts as success.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_TypVykonuPovolani>(xml);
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
