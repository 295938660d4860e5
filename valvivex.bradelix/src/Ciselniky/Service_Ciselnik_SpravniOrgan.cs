/*
 * Runs the SpravniOrgan code-list request, which CiselnikyAsync routes to the KRPZS module. The
 * service starts with an empty payload and a request context whose purpose text the constructor
 * sets. FromXml replaces the payload and reports failures through LastException rather than by
 * throwing.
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
	class Service_Ciselnik_SpravniOrgan: ServiceData<DTO_Ciselnik_SpravniOrgan>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_SPRAVNI_ORGAN;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_SpravniOrgan ZadostData { get; set; } = new DTO_Ciselnik_SpravniOrgan();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_SpravniOrgan()
		{
			// By this point the field initializers have created ZadostInfo, so this assignment
			// cannot hit a null reference.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// A successful parse replaces the empty starting payload. A null xml sets it to
				// null with a true result, and any exception leaves it untouched and returns
				// false.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_SpravniOrgan>(xml);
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
