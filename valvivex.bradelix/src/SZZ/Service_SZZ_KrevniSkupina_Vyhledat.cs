/*
 * Sets up the SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT service over
 * ServiceData<DTO_SZZ_KrevniSkupina_Vyhledat>. Unlike its sibling services, it writes the request
 * with SZZ_JsonWriter rather than ELP_JsonWriter. Response content goes through a default
 * JsonContentTransformer, and contracts go through an SZZ_ServiceDataContractResolver built with
 * null. FromXml parses the incoming XML into ZadostData.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Common;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;
using Newtonsoft.Json;
using System;
using System.Xml;

namespace valvivex.bradelix.SZZ
{
    class Service_SZZ_KrevniSkupina_Vyhledat : ServiceData<DTO_SZZ_KrevniSkupina_Vyhledat>, IServiceExecutor
	{
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT;

		[JsonIgnore]
		public override Interfaces.IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);

		[JsonIgnore]
		public override Interfaces.IRequestContext ZadostInfo { get; protected set; }

		[JsonIgnore]
		protected override Interfaces.IRequestSerializer<DTO_SZZ_KrevniSkupina_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_KrevniSkupina_Vyhledat>();

		[JsonIgnore]
		protected override Interfaces.IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
			
		/// <summary>
		/// Pre-created empty instance, so ZadostData is usable before any XML arrives.
		/// </summary>
		public override DTO_SZZ_KrevniSkupina_Vyhledat ZadostData { get; set; } = new DTO_SZZ_KrevniSkupina_Vyhledat();
			
        public override bool FromXml(string xml)
        {
			try
			{
				// Any exception ends up in LastException with a false result, and ZadostData then
				// keeps its earlier value.
				ZadostData = this.DeserializeXml<DTO_SZZ_KrevniSkupina_Vyhledat>(xml);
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

			// A parse that yields null is also treated as failure.
			return ZadostData != null;
		}
    }
}
