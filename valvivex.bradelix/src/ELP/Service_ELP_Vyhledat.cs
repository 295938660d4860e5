/*
 * Maps ELP_RO_VYHLEDAT to a DTO_ELP_Vyhledat request. FromXml parses it from XML, ELP_JsonWriter
 * serializes it, and it passes through JsonContentTransformer, using
 * ELP_ServiceDataContractResolver. Every member declared here except ZadostData carries
 * JsonIgnore. If Newtonsoft.Json serializes this service object, those members are left out and
 * only the request data from this class is written.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ELP
{
	[ComVisible(false)]
	class Service_ELP_Vyhledat : ServiceData<DTO_ELP_Vyhledat>, IServiceExecutor
	{
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_VYHLEDAT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new ELP_ServiceDataContractResolver(null);

		[JsonIgnore]
		protected override IRequestSerializer<DTO_ELP_Vyhledat> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_ELP_Vyhledat>();

		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		/// <summary>
		/// The one member here without JsonIgnore, so it is the only one of this class's
		/// declarations that Newtonsoft.Json may write.
		/// </summary>
		public override DTO_ELP_Vyhledat ZadostData { get; set; } = new DTO_ELP_Vyhledat();

		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; } = null;

		public override bool FromXml(string xml)
		{
			// A parse failure records LastException and returns false, and the previous ZadostData
			// stays in place.
			try { ZadostData = DeserializeXml<DTO_ELP_Vyhledat>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// False also when the XML deserializes to null.
			return ZadostData != null;
		}
	}
}
