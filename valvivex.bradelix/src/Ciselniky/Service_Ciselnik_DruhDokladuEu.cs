/*
 * Declares an empty XML payload rooted at an element named data, plus a service that deserializes
 * it. The service is tagged CISELNIK_DRUHDOKLADU_EU, uses the code-list contract resolver, and
 * turns audit logging off.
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
	[XmlRoot(ElementName = "data")]
	public class DTO_Ciselnik_DruhDokladuEU
	{
	}

	[Serializable]
	[ComVisible(false)]
	class Service_Ciselnik_DruhDokladuEu : ServiceData<DTO_Ciselnik_DruhDokladuEU>, IServiceExecutor
	{
		/// <summary>
		/// Has no initializer, so it is null until FromXml assigns it.
		/// </summary>
		public override DTO_Ciselnik_DruhDokladuEU ZadostData { get; set; }

		public override bool FromXml(string xml)
		{
			try
			{
				// Both catch blocks do the same thing: any exception, XML or otherwise, is stored
				// in LastException and reported as false, leaving ZadostData unchanged. A null xml
				// clears ZadostData and still succeeds.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_DruhDokladuEU>(xml);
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

		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_DRUHDOKLADU_EU;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_Ciselnik_ServiceDataContractResolver();

		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;
	}
}
