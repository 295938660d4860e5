/*
 * Handles DTO_SZZ_NezadouciUdalost_Zalozit under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZALOZIT. The JSON reader, writer and contract
 * resolver given here configure the ServiceData base. FromXml deserializes the request from XML
 * into ZadostData, with failures reported through the return value and LastException. The
 * constructor hooks ResponseModifier's exception messages to the base's common handler.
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
	class Service_SZZ_NezadouciUdalost_Zalozit : ServiceData<DTO_SZZ_NezadouciUdalost_Zalozit>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZALOZIT;

		/// <summary>
		/// Each instance gets its own resolver, constructed with a null argument.
		/// </summary>
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Zalozit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Zalozit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUdalost_Zalozit ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Zalozit();

		public Service_SZZ_NezadouciUdalost_Zalozit()
		{
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		public new void Dispose()
		{
			base.Dispose();
		}

		void OnExceptionMessageHandler(object sender, ExceptionMessageEvent e)
		{
			// Passes the sender and event through unchanged, so the base handler sees the original
			// source.
			this.OnCommonExceptionMessageHandler(sender, e);
		}

		public override bool FromXml(string xml)
		{
			try
			{
				// The generic argument must match the DTO type of ZadostData for the assignment to
				// compile.
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Zalozit>(xml);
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
