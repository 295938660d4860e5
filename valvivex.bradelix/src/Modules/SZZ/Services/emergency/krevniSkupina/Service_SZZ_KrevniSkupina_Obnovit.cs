/*
 * Handles the DTO_SZZ_KrevniSkupina_Obnovit request under
 * ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT. The ServiceData base gets a JSON data reader
 * and writer and a contract resolver from the overrides here. FromXml fills ZadostData from XML
 * and reports failure through its return value and LastException. Exception messages raised by
 * ResponseModifier go on to the base's shared handler.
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
	class Service_SZZ_KrevniSkupina_Obnovit : ServiceData<DTO_SZZ_KrevniSkupina_Obnovit>, IContractClient, IServiceContract, IDisposable
	{
		/// <summary>
		/// JsonIgnore keeps this property and the other service plumbing out of Newtonsoft JSON
		/// output, so ZadostData is the only property declared here that gets serialized.
		/// </summary>
		[JsonIgnore]
		public override IZadostInfo ZadostInfo { get; protected set; }
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_KREVNISKUPINA_OBNOVIT;

		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IDataWriter<DTO_SZZ_KrevniSkupina_Obnovit> DataWriter { get; set; } = new ELP_JsonWriter<DTO_SZZ_KrevniSkupina_Obnovit>();
		[JsonIgnore]
		protected override IDataReader DataReader { get; set; } = new JsonDataReader();

		/// <summary>
		/// Starts as an empty DTO, so ZadostData is non-null until FromXml assigns it.
		/// </summary>
		public override DTO_SZZ_KrevniSkupina_Obnovit ZadostData { get; set; } = new DTO_SZZ_KrevniSkupina_Obnovit();

		public Service_SZZ_KrevniSkupina_Obnovit()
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
				this.ZadostData = this.DeserializeXml<DTO_SZZ_KrevniSkupina_Obnovit>(xml);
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
