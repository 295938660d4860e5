/*
 * Binds SZZ_CISELNIKY_SEZNAM to ServiceData<DTO_SZZ_Ciselniky> with a JsonContentTransformer whose
 * ArrayName is "ciselnik". The request serializer, contract resolver, ZadostInfo and ZadostData
 * get no value in this class, and auditing is off.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
	[ComVisible(false)]
	class Service_SZZ_CiselnikSeznam : ServiceData<DTO_SZZ_Ciselniky>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_CISELNIKY_SEZNAM;
		protected override Interfaces.IRequestSerializer<DTO_SZZ_Ciselniky> RequestSerializer { get; set; }
		/// <summary>
		/// Same transformer type as the content-listing service, but set up with a different array
		/// name.
		/// </summary>
		protected override Interfaces.IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer() { ArrayName = "ciselnik" };

		public override Interfaces.IServiceDataContractResolver ContractResolver { get; }

		public override DTO_SZZ_Ciselniky ZadostData { get; set; }

		public override Interfaces.IRequestContext ZadostInfo { get; protected set; }

		public override bool? AuditLogRequired { get; protected set; } = false;

		public override bool FromXml(string xml)
		{
			// Returns true without reading the XML, so ZadostData stays null here.
			return true;
		}
	}
}
