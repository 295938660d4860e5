using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using valvivex.bradelix.KRP;

namespace valvivex.bradelix.Ciselniky
{
	/// <summary>
	/// The serializer matches a root element named "data"; this class has no members, so child
	/// content is discarded.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_Ciselnik_Pohlavi
	{
	}

	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	class Service_Ciselnik_Pohlavi : ServiceData<DTO_Ciselnik_Pohlavi>, IServiceExecutor
	{
		public override DTO_Ciselnik_Pohlavi ZadostData { get; set; }

		/// <summary>
		/// Null input succeeds and leaves ZadostData null. Parse errors return false, keep the
		/// prior value and set LastException.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_Pohlavi>(xml);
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

		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_POHLAVI;

		/// <summary>
		/// Uses the codelist-specific contract resolver.
		/// </summary>
		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_Ciselnik_ServiceDataContractResolver();

		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;
	}
}
