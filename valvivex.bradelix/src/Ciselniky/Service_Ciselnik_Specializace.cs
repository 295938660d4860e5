/*
 * Runs the Specializace code-list request through the general KRP contract resolver, with audit
 * logging off. The object starts with an empty payload and a request context labelled by the
 * constructor. FromXml is the only member here that replaces the payload afterwards.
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
	class Service_Ciselnik_Specializace: ServiceData<DTO_Ciselnik_Specializace>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_SPECIALIZACE;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_Specializace ZadostData { get; set; } = new DTO_Ciselnik_Specializace();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_Specializace()
		{
			// The initializer for ZadostInfo runs first, so Ucel is set on a live
			// DTO_Common_ZadostInfo rather than on null.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// On a thrown exception the payload keeps its prior value, initially the empty
				// DTO, and the method returns false. A null xml stores null and returns true.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_Specializace>(xml);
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
