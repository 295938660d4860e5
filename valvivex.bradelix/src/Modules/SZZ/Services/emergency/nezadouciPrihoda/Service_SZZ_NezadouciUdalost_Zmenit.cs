/*
 * Serves DTO_SZZ_NezadouciUdalost_Zmenit under
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZMENIT. The ServiceData base takes its JSON writer,
 * reader and contract resolver from the overrides here. FromXml replaces ZadostData with the
 * parsed request and returns false on any exception or a null result. Exception messages from
 * ResponseModifier are forwarded to the shared base handler.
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
	class Service_SZZ_NezadouciUdalost_Zmenit : ServiceData<DTO_SZZ_NezadouciUdalost_Zmenit>, IContractClient, IServiceContract, IDisposable
	{
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_ZMENIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Zmenit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Zmenit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		/// <summary>
		/// This is the only property declared here without JsonIgnore, so it carries the request
		/// content in JSON output.
		/// </summary>
		public override DTO_SZZ_NezadouciUdalost_Zmenit ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Zmenit();

		public Service_SZZ_NezadouciUdalost_Zmenit()
		{
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		public new void Dispose()
		{
			// This hides the base Dispose. A call through a ServiceData-typed reference skips this
			// method but still runs the same base cleanup.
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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Zmenit>(xml);
			}
			catch (XmlException ex)
			{
				this.LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				this.LastException = ex;
				// Any failure ends here with the same result as an XmlException, so a false return
				// alone does not show which kind of error occurred.
				return false;
			}
			return this.ZadostData != null;
		}
	}
}
