/*
 * Handles DTO_SZZ_NezadouciUdalost_Zpochybnit under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZPOCHYBNIT. The ServiceData base is configured with
 * a JSON reader, writer and contract resolver from the overrides here. FromXml deserializes XML
 * into ZadostData and reports success as a bool. ResponseModifier exception messages go to the
 * base's shared handler.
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
	class Service_SZZ_NezadouciUdalost_Zpochybnit : ServiceData<DTO_SZZ_NezadouciUdalost_Zpochybnit>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZPOCHYBNIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Zpochybnit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Zpochybnit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUdalost_Zpochybnit ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Zpochybnit();

		public Service_SZZ_NezadouciUdalost_Zpochybnit()
		{
			// Subscribing here ensures the handler is attached before any response is processed by
			// this instance.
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
				// A successful call replaces the whole request object; fields from earlier data
				// are not merged in.
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Zpochybnit>(xml);
			}
			catch (XmlException ex)
			{
				this.LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				// Non-XML exceptions are recorded the same way, and false is returned.
				this.LastException = ex;
				return false;
			}
			return this.ZadostData != null;
		}
	}
}
