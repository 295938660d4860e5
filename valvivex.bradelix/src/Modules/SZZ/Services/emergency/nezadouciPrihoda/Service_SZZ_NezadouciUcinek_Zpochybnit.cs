/*
 * Binds DTO_SZZ_NezadouciUcinek_Zpochybnit to
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZPOCHYBNIT. The JSON reader, writer and contract
 * resolver properties configure the ServiceData base. FromXml loads the request from XML and
 * reports success as a bool. Exception messages from ResponseModifier are passed to the common
 * base handler.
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
	class Service_SZZ_NezadouciUcinek_Zpochybnit : ServiceData<DTO_SZZ_NezadouciUcinek_Zpochybnit>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		/// <summary>
		/// Together with the DTO type parameter, this value sets this class apart from the
		/// near-identical service classes beside it.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZPOCHYBNIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUcinek_Zpochybnit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUcinek_Zpochybnit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUcinek_Zpochybnit ZadostData { get; set; } = new DTO_SZZ_NezadouciUcinek_Zpochybnit();

		public Service_SZZ_NezadouciUcinek_Zpochybnit()
		{
			// The handler is attached once per instance, when the service is constructed.
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUcinek_Zpochybnit>(xml);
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
			// A null result from the deserializer overwrites ZadostData with null and returns
			// false.
			return this.ZadostData != null;
		}
	}
}
