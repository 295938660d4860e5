/*
 * Configures request handling for the SZZ_CISELNIK_OBSAH service on top of
 * ServiceData<DTO_SZZ_Ciselniky>. Requests are written with ELP_JsonWriter, and response content
 * goes through a JsonContentTransformer whose ArrayName is "hodnota". FromXml fills ZadostData
 * from the incoming XML, and audit logging is switched off.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
	[ComVisible(false)]
	class Service_SZZ_CiselnikObsah : ServiceData<DTO_SZZ_Ciselniky>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_CISELNIK_OBSAH;
		protected override Interfaces.IRequestSerializer<DTO_SZZ_Ciselniky> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Ciselniky>();
		protected override Interfaces.IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer() { ArrayName = "hodnota" };

		/// <summary>
		/// This property has no initializer and no setter, so it stays null here.
		/// </summary>
		public override Interfaces.IServiceDataContractResolver ContractResolver { get; }

		/// <summary>
		/// Starts as an empty instance, so ZadostData is non-null before FromXml runs.
		/// </summary>
		public override DTO_SZZ_Ciselniky ZadostData { get; set; } = new DTO_SZZ_Ciselniky();

		public override Interfaces.IRequestContext ZadostInfo { get; protected set; }

		public override bool? AuditLogRequired { get; protected set; } = false;

        public override bool FromXml(string xml)
        {
			try
			{
				// If deserialization throws, the assignment never happens, so ZadostData keeps its
				// previous value.
				ZadostData = this.DeserializeXml<DTO_SZZ_Ciselniky>(xml);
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

			// Both catch branches act alike: they record the exception and report false. A null
			// parse result also gives false, so true means ZadostData holds a parsed object.
			return ZadostData != null;
		}
    }
}
