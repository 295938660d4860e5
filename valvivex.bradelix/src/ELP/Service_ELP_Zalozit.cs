/*
 * Maps ELP_RO_ZALOZIT to a DTO_ELP_Zalozit request. FromXml reads it from XML, ELP_JsonWriter
 * writes it, and JsonContentTransformer passes it on. No contract resolver is used, because the
 * expression-bodied ContractResolver returns null on every read.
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
	class Service_ELP_Zalozit : ServiceData<DTO_ELP_Zalozit>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_ZALOZIT;

		public override IServiceDataContractResolver ContractResolver => null;

		protected override IRequestSerializer<DTO_ELP_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_ELP_Zalozit>();

		public override DTO_ELP_Zalozit ZadostData { get; set; } = new DTO_ELP_Zalozit();

		/// <summary>
		/// The request context is left null for this service.
		/// </summary>
		public override IRequestContext ZadostInfo { get; protected set; } = null;

		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		public override bool FromXml(string xml)
		{
			// Both catch blocks record the exception and return false. If no parse has ever
			// succeeded, ZadostData is still the empty DTO created at construction.
			try { ZadostData = DeserializeXml<DTO_ELP_Zalozit>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// Returns true only when deserialization produced an object.
			return ZadostData != null;
		}
	}
}
