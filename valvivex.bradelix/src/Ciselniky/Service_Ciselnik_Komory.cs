/*
 * Runs the Komory code-list request with the general KRP contract resolver. It starts from an
 * empty DTO_Ciselnik_Komory payload that FromXml can later replace. The constructor labels the
 * request context with a fixed purpose text, so the label is set before any caller touches the
 * object.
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
	class Service_Ciselnik_Komory : ServiceData<DTO_Ciselnik_Komory>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_KOMORY;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_Komory ZadostData { get; set; } = new DTO_Ciselnik_Komory();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_Komory()
		{
			// Property initializers run before the constructor body, so ZadostInfo already holds a
			// DTO_Common_ZadostInfo when Ucel is assigned here.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// A null xml replaces the initial empty payload with null. A failed parse keeps
				// the previous payload and returns false with the cause in LastException.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_Komory>(xml);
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
