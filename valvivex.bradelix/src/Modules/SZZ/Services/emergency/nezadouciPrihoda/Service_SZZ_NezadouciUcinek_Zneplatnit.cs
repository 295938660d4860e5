/*
 * Serves DTO_SZZ_NezadouciUcinek_Zneplatnit under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZNEPLATNIT. The ServiceData base uses the JSON
 * reader, writer and contract resolver set up here. FromXml replaces ZadostData with the
 * deserialized request and returns false on any exception or a null result. The constructor routes
 * ResponseModifier exception messages to the base's shared handler.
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
	class Service_SZZ_NezadouciUcinek_Zneplatnit : ServiceData<DTO_SZZ_NezadouciUcinek_Zneplatnit>, IContractClient, IServiceContract, IDisposable
	{
		/// <summary>
		/// The protected setter limits assignment to this class hierarchy, and this class never
		/// assigns it.
		/// </summary>
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UCINEK_ZNEPLATNIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUcinek_Zneplatnit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUcinek_Zneplatnit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUcinek_Zneplatnit ZadostData { get; set; } = new DTO_SZZ_NezadouciUcinek_Zneplatnit();

		public Service_SZZ_NezadouciUcinek_Zneplatnit()
		{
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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUcinek_Zneplatnit>(xml);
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
