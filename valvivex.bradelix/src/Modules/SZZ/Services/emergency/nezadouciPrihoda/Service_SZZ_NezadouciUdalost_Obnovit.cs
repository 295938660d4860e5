/*
 * Handles DTO_SZZ_NezadouciUdalost_Obnovit under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_OBNOVIT. The ServiceData base gets its JSON reader,
 * writer and contract resolver from the overrides here. FromXml parses XML into ZadostData and
 * stores any exception in LastException. Exception messages from ResponseModifier are forwarded to
 * the base's common handler.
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
	class Service_SZZ_NezadouciUdalost_Obnovit : ServiceData<DTO_SZZ_NezadouciUdalost_Obnovit>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_OBNOVIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		/// <summary>
		/// The writer is typed to this DTO, while the reader below is the untyped IDataReader.
		/// </summary>
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Obnovit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Obnovit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		/// <summary>
		/// Initialized so ZadostData is never null before the first FromXml call.
		/// </summary>
		public override DTO_SZZ_NezadouciUdalost_Obnovit ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Obnovit();

		public Service_SZZ_NezadouciUdalost_Obnovit()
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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Obnovit>(xml);
			}
			catch (XmlException ex)
			{
				// The exception is kept for the caller to inspect; ZadostData is not touched
				// because the assignment above never completed.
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
