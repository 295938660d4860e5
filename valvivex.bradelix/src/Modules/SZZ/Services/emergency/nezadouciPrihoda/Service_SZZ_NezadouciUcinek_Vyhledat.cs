/*
 * Serves DTO_SZZ_NezadouciUcinek_Vyhledat under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_VYHLEDAT. The overridden reader, writer and resolver
 * properties give the ServiceData base its JSON handling. FromXml loads the request from XML and
 * records any exception in LastException instead of throwing. ResponseModifier exception messages
 * are forwarded to the shared base handler.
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

namespace valvivex.bradelix.Modules.SZZ.Services.emergency.nezadouciPrihoda
{
	class Service_SZZ_NezadouciUcinek_Vyhledat : ServiceData<DTO_SZZ_NezadouciUcinek_Vyhledat>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_VYHLEDAT;

		/// <summary>
		/// A new resolver is built for each service instance with a null argument, and the
		/// getter-only property cannot be replaced afterwards.
		/// </summary>
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUcinek_Vyhledat> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUcinek_Vyhledat>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUcinek_Vyhledat ZadostData { get; set; } = new DTO_SZZ_NezadouciUcinek_Vyhledat();

		public Service_SZZ_NezadouciUcinek_Vyhledat()
		{
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
		{
			// Delegating keeps exception-message handling the same across the service classes in
			// this module, which all forward to OnCommonExceptionMessageHandler.
			this.OnCommonExceptionMessageHandler(sender, e);
		}

		public override bool FromXml(string xml)
		{
			try
			{
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUcinek_Vyhledat>(xml);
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
			return this.ZadostData != null;
		}
	}
}
