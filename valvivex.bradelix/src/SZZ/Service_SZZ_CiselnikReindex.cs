/*
 * Binds the SZZ_CISELNIK_REINDEX service to ServiceData<DTO_Ciselniky_Reindex> with only a default
 * JsonContentTransformer. No request serializer, contract resolver or request data is assigned
 * here, so each of them stays null.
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
	class Service_SZZ_CiselnikReindex : ServiceData<DTO_Ciselniky_Reindex>, IServiceExecutor
    {
		/// <summary>
		/// [JsonIgnore] keeps these configuration properties out of Json.NET output; ZadostData
		/// below carries no such mark.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_CISELNIK_REINDEX;
		[JsonIgnore]
		protected override Interfaces.IRequestSerializer<DTO_Ciselniky_Reindex> RequestSerializer { get; set; }
		[JsonIgnore]
		protected override Interfaces.IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		[JsonIgnore]
		public override Interfaces.IServiceDataContractResolver ContractResolver { get; }

		public override DTO_Ciselniky_Reindex ZadostData { get; set; }

        public override bool FromXml(string xml)
		{
			// The XML argument is ignored and success is always reported, so ZadostData is never
			// filled here.
			return true;
        }
    }
}
