/*
 * Maps ELP_RO_NACIST to a DTO_ELP_Nacist request. FromXml parses the request from XML,
 * ELP_JsonWriter writes it, and the content goes through JsonContentTransformer. Parse errors are
 * stored in LastException and reported as a false return.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common;
using valvivex.bradelix.DTO;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.ELP
{
	[ComVisible(false)]
	class Service_ELP_Nacist : ServiceData<DTO_ELP_Nacist>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_NACIST;

		/// <summary>
		/// Get-only with no initializer and no constructor, so it is always null for this service.
		/// </summary>
		public override IServiceDataContractResolver ContractResolver { get; }

		protected override IRequestSerializer<DTO_ELP_Nacist> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_ELP_Nacist>();

		public override DTO_ELP_Nacist ZadostData { get; set; } = new DTO_ELP_Nacist();

		public override IRequestContext ZadostInfo { get; protected set; } = null;

		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		public override bool FromXml(string xml)
		{
			// On any exception ZadostData keeps its previous value, which starts as an empty
			// DTO_ELP_Nacist.
			try { ZadostData = DeserializeXml<DTO_ELP_Nacist>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// Returns true only when deserialization produced an object.
			return ZadostData != null;
		}
	}
}
