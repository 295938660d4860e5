/*
 * Handles DU_ZASILKA_POTVRD_ZASILKU. FromXml turns the request XML into a
 * DTO_DU_Zasilka_Potvrd_Vyzvednuti, whose id and version are marked as query parameters.
 * DU_JsonWriter and DU_ServiceDataContractResolver handle it from there. Parse failures are kept
 * in LastException and reported as false.
 */
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.DU
{
	[ComVisible(false)]
	class Service_PotvrdZasilku : ServiceData<DTO_DU_Zasilka_Potvrd_Vyzvednuti>, IServiceExecutor
	{
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.DU_ZASILKA_POTVRD_ZASILKU;

		public override IServiceDataContractResolver ContractResolver { get; } = new DU_ServiceDataContractResolver(null);

		protected override IRequestSerializer<DTO_DU_Zasilka_Potvrd_Vyzvednuti> RequestSerializer { get; set; } = new DU_JsonWriter<DTO_DU_Zasilka_Potvrd_Vyzvednuti>();

		public override DTO_DU_Zasilka_Potvrd_Vyzvednuti ZadostData { get; set; } = new DTO_DU_Zasilka_Potvrd_Vyzvednuti();

		/// <summary>
		/// Unlike the health check service, no request context object is created here.
		/// </summary>
		public override IRequestContext ZadostInfo { get; protected set; } = null;

		public override bool FromXml(string xml)
		{
			// Both catches do the same thing. On any exception the assignment never happens, so
			// ZadostData keeps its earlier value and the method returns false.
			try { ZadostData = DeserializeXml<DTO_DU_Zasilka_Potvrd_Vyzvednuti>(xml); }
			catch (System.Xml.XmlException ex) { LastException = ex; return false; }
			catch (System.Exception ex) { LastException = ex; return false; }
			// A deserialization that yields null still counts as failure.
			return ZadostData != null;
		}
	}
}
