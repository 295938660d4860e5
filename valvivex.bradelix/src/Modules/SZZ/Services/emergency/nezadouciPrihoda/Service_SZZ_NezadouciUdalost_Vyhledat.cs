/*
 * Serves DTO_SZZ_NezadouciUdalost_Vyhledat, tied to
 * ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_VYHLEDAT. The ServiceData base is configured with a
 * JSON writer and reader and a contract resolver. FromXml fills ZadostData from XML and returns
 * whether a non-null request resulted. ResponseModifier exception messages are routed to the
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
	class Service_SZZ_NezadouciUdalost_Vyhledat : ServiceData<DTO_SZZ_NezadouciUdalost_Vyhledat>, IContractClient, IServiceContract, IDisposable
	{
		/// <summary>
		/// It has no initializer and this class never sets it, so its value depends on code in the
		/// class hierarchy.
		/// </summary>
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_NEZADOUCI_UDALOST_VYHLEDAT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_NezadouciUdalost_Vyhledat> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_NezadouciUdalost_Vyhledat>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		public override DTO_SZZ_NezadouciUdalost_Vyhledat ZadostData { get; set; } = new DTO_SZZ_NezadouciUdalost_Vyhledat();

		public Service_SZZ_NezadouciUdalost_Vyhledat()
		{
			this.ResponseModifier.OnExceptionMessage += OnExceptionMessageHandler;
		}

		public new void Dispose()
		{
			// Only forwards to the base, so all cleanup happens there. Because IDisposable is
			// listed again on this class, interface calls reach this method.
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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_NezadouciUdalost_Vyhledat>(xml);
			}
			catch (XmlException ex)
			{
				// On malformed input, false is returned and the exception is stored in
				// LastException instead of being thrown.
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
