/*
 * Declares an empty request payload bound to an XML root element named data, plus the service that
 * fills it from XML. The service reports parse failures through LastException instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using valvivex.bradelix.KRP;

namespace valvivex.bradelix.Ciselniky
{
	[Serializable]
	[ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_Ciselnik_DruhDokladu
	{
	}

	[Serializable]
	[ComVisible(false)]
	class Service_Ciselnik_DruhDokladu : ServiceData<DTO_Ciselnik_DruhDokladu>, IServiceExecutor
	{
		/// <summary>
		/// Has no initializer, so it holds the zero value of ServicesEnum unless something assigns
		/// it.
		/// </summary>
		protected override ServicesEnum AssignedService { get; set; }

		public override DTO_Ciselnik_DruhDokladu ZadostData { get; set; }

		public override bool FromXml(string xml)
		{
			try
			{
				// A null xml yields a null ZadostData and a true result. If DeserializeXml throws,
				// the assignment never happens, so the previous ZadostData stays while the
				// exception goes to LastException and false is returned.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_DruhDokladu>(xml);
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

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_Ciselnik_ServiceDataContractResolver();

		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;
	}
}
