/*
 * Declares an empty XML payload rooted at data, plus a service that fills it from XML. The service
 * is tagged CISELNIK_ZP, uses the code-list contract resolver, and turns audit logging off. No
 * constructor sets a purpose text, so the request context stays as freshly constructed.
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
	public class DTO_Ciselnik_ZdravotniPojistovna
	{
	}

	[Serializable]
	[ComVisible(false)]
	class Service_Ciselnik_ZdravotniPojistovna : ServiceData<DTO_Ciselnik_ZdravotniPojistovna>, IServiceExecutor
	{
		/// <summary>
		/// Has no initializer, so it is null until FromXml succeeds with non-null xml.
		/// </summary>
		public override DTO_Ciselnik_ZdravotniPojistovna ZadostData { get; set; }

		public override bool FromXml(string xml)
		{
			try
			{
				// Either catch block stores the exception in LastException and returns false, so a
				// failed parse leaves ZadostData as it was. A null xml sets it to null and returns
				// true.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_ZdravotniPojistovna>(xml);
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

		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_ZP;

		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_Ciselnik_ServiceDataContractResolver();

		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;
	}
}
