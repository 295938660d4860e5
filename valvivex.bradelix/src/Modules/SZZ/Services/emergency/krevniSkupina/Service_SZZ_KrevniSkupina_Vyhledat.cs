/*
 * Binds DTO_SZZ_KrevniSkupina_Vyhledat to ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT for
 * the ServiceData base, which takes its JSON reader and contract resolver from the overrides here.
 * FromXml replaces ZadostData with data parsed from XML. The constructor routes ResponseModifier
 * exception messages to the base's common handler.
 */
using System;
using valvivex.bradelix.interfaces;
using System.Xml;
using System.Xml.Serialization;
using valvivex.bradelix.Common.ServerClient.DataReaders;
using valvivex.bradelix.CommonData;
using valvivex.lib;
using Newtonsoft.Json;
using valvivex.bradelix.SZZ;

namespace valvivex.bradelix.Modules.SZZ.Services.emergency.krevniSkupina
{
	class Service_SZZ_KrevniSkupina_Vyhledat : ServiceData<DTO_SZZ_KrevniSkupina_Vyhledat>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_KrevniSkupina_Vyhledat> DataWriter { get; set; }

		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_VYHLEDAT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_KrevniSkupina_Vyhledat ZadostData { get; set; } = new DTO_SZZ_KrevniSkupina_Vyhledat();

		public Service_SZZ_KrevniSkupina_Vyhledat()
		{
			// Base constructors and field initializers have already run by this point, so
			// ResponseModifier is read only after the base has been set up.
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		/// <summary>
		/// This class lists IDisposable itself, so IDisposable.Dispose maps to this method. A call
		/// made through a ServiceData-typed reference binds to the base member instead.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
		}

		void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
		{
			this.OnCommonExceptionMessageHandler(sender, e);
		}

		public override bool FromXml(string xml)
		{
			try
			{
				this.ZadostData = this.DeserializeXml<DTO_SZZ_KrevniSkupina_Vyhledat>(xml);
			}
			catch (XmlException ex)
			{
				this.LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				this.LastException = ex;
				return false;
			}
			// Returns false when DeserializeXml returned null; ZadostData is then null as well,
			// replacing the empty default.
			return this.ZadostData != null;
		}
	}
}
