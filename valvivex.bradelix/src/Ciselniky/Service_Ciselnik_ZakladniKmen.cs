/*
 * Runs the ZakladniKmen code-list request under CISELNIK_ZAKLADNI_KMEN. It begins with an empty
 * payload and a request context whose purpose text the constructor fixes. FromXml is the only
 * member that later replaces the payload, and it reports failures through LastException rather
 * than by throwing.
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
	class Service_Ciselnik_ZakladniKmen: ServiceData<DTO_Ciselnik_ZakladniKmen>, IServiceExecutor
    {
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_ZAKLADNI_KMEN;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		public override DTO_Ciselnik_ZakladniKmen ZadostData { get; set; } = new DTO_Ciselnik_ZakladniKmen();
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_ZakladniKmen()
		{
			// ZadostInfo has been created by its initializer before this body runs, so setting
			// Ucel here is always on an existing object.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// If deserialization throws, the empty starting payload stays in place and false
				// is returned. A null xml sets the payload to null and returns true.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_ZakladniKmen>(xml);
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
