/*
 * Runs the Stat code-list request and shapes how the service object appears in Newtonsoft.Json
 * output. Routing details are excluded, while the payload and request context are written under
 * the names zadostData and zadostInfo. The empty DTO maps to an XML root named data. The
 * constructor sets the purpose text and FromXml may replace the payload.
 */
using System;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using valvivex.bradelix.KRP;

namespace valvivex.bradelix.Ciselniky
{
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	[XmlRoot(ElementName = "data")]
	public class DTO_Ciselnik_Stat
	{
	}

	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	class Service_Ciselnik_Stat : ServiceData<DTO_Ciselnik_Stat>, IServiceExecutor
	{
		/// <summary>
		/// JsonIgnore keeps this property and ContractResolver out of serialized JSON, so routing
		/// details never appear there.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.CISELNIK_STAT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new KRP_ServiceDataContractResolver();

		/// <summary>
		/// NullValueHandling.Ignore drops the zadostData key entirely once FromXml(null) has set
		/// the payload to null. Before that, the empty DTO is written.
		/// </summary>
		[JsonProperty(PropertyName = "zadostData", NullValueHandling = NullValueHandling.Ignore)]
		public override DTO_Ciselnik_Stat ZadostData { get; set; } = new DTO_Ciselnik_Stat();

		[JsonProperty(PropertyName = "zadostInfo", NullValueHandling = NullValueHandling.Ignore)]
		public override IRequestContext ZadostInfo { get; protected set; } = new DTO.DTO_Common_ZadostInfo();

		public override bool? AuditLogRequired { get; protected set; } = false;

		public Service_Ciselnik_Stat()
		{
			// The ZadostInfo initializer has already run, so Ucel is set on an existing object.
			this.ZadostInfo.Ucel = "Aktualizace číselníků";
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// Any exception leaves the current payload in place and returns false with
				// LastException set; a null xml returns true with a null payload.
				this.ZadostData = (xml == null) ? null : this.DeserializeXml<DTO_Ciselnik_Stat>(xml);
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
