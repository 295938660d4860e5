/*
 * Maps ELP_RO_OPRAVNENI to a DTO_ELP_RO_Opravneni request. FromXml parses it from XML,
 * ELP_JsonWriter writes it, and JsonContentTransformer passes it on. Unlike the other ELP services
 * here, it overrides neither ContractResolver nor ZadostInfo, so both come from ServiceData.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

namespace valvivex.bradelix.ELP
{
	[ComVisible(false)]
	class Service_ELP_Opravneni : ServiceData<DTO_ELP_RO_Opravneni>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.ELP_RO_OPRAVNENI;

		protected override IRequestSerializer<DTO_ELP_RO_Opravneni> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_ELP_RO_Opravneni>();

		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		public override DTO_ELP_RO_Opravneni ZadostData { get; set; } = new DTO_ELP_RO_Opravneni();

		public override bool FromXml(string xml)
		{
			// Any exception is stored in LastException and yields false, leaving ZadostData as it
			// was.
			try { ZadostData = DeserializeXml<DTO_ELP_RO_Opravneni>(xml); }
			catch (XmlException ex) { LastException = ex; return false; }
			catch (Exception ex) { LastException = ex; return false; }
			// A null deserialization result also returns false.
			return ZadostData != null;
		}
	}
}
