/*
 * Binds DTO_SZZ_NezadouciUdalost_Zneplatnit to
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZNEPLATNIT. The ServiceData base uses the JSON
 * reader, writer and contract resolver set up here. FromXml loads the request from XML, keeping
 * any exception in LastException. The constructor routes ResponseModifier exception messages to
 * the common base handler.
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
	class Service_SZZ_NezadouciUdalost_Zneplatnit : ServiceData<DTO_SZZ_NezadouciUdalost_Zneplatnit>, IContractClient, IServiceContract, IDisposable
	{
		/// <summary>
		/// JsonIgnore keeps this property and the other service plumbing out of Newtonsoft JSON
		/// output.
		/// </summary>
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZNEPLATNIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Zneplatnit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Zneplatnit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUdalost_Zneplatnit ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Zneplatnit();

		public Service_SZZ_NezadouciUdalost_Zneplatnit()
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
				// If DeserializeXml throws, ZadostData keeps its earlier value. On a first call,
				// that is the empty DTO from the initializer.
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Zneplatnit>(xml);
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
			// True only when deserialization produced an object.
			return this.ZadostData != null;
		}
	}
}
