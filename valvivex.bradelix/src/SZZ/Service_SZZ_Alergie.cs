/*
 * Defines three request services for allergy records, for search, create and restore, each binding
 * one request DTO type to ServiceData<T>. A service starts with an empty DTO in ZadostData, and
 * FromXml replaces it with the deserialized request. The overridden properties supply the
 * operation value, the contract resolver, the JSON request writer and a JSON content transformer.
 * The three classes differ only in those choices.
 */
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Common;
using valvivex.bradelix.ServerClient;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Newtonsoft.Json;

namespace valvivex.bradelix.SZZ
{
	#region Service_SZZ_Alergie_Vyhledat
	[ComVisible(false)]
	class Service_SZZ_Alergie_Vyhledat : ServiceData<DTO_SZZ_Alergie_Vyhledat>, IServiceExecutor
	{
		public Service_SZZ_Alergie_Vyhledat() { }

		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }

		/// <summary>
		/// Returns false with LastException set whenever deserialization throws, whatever the
		/// exception type, and also returns false when the result is null. On a throw, ZadostData
		/// keeps its previous value, which for a fresh instance is the empty DTO.
		/// </summary>
		override public bool FromXml(string xml)
		{
			try {
				ZadostData = DeserializeXml<DTO_SZZ_Alergie_Vyhledat>(xml);
			} catch(XmlException e) {
				LastException = e;
				return false;
			} catch (Exception e) {
				LastException = e;
				return false;
			}

			return ZadostData != null;
		}
		/// <summary>
		/// JsonIgnore keeps this member and the other plumbing members out of Json.NET output. Of
		/// the members declared here, only ZadostData is left to serialize.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_VYHLEDAT;
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

		/// <summary>
		/// Search requests are written with SZZ_JsonWriter, while the create and restore services
		/// below use ELP_JsonWriter.
		/// </summary>
		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_Alergie_Vyhledat>();
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		public override DTO_SZZ_Alergie_Vyhledat ZadostData { get; set; } = new DTO_SZZ_Alergie_Vyhledat();
	}
	#endregion

	#region Service_SZZ_Alergie_Zalozit
	[ComVisible(false)]
	class Service_SZZ_Alergie_Zalozit : ServiceData<DTO_SZZ_Alergie_Zalozit>, IServiceExecutor
	{
		public Service_SZZ_Alergie_Zalozit() { }

		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }

		override public bool FromXml(string xml)
		{
			try {
				ZadostData = DeserializeXml<DTO_SZZ_Alergie_Zalozit>(xml);
			} catch(XmlException e) {
				LastException = e;
				return false;
			} catch (Exception e) {
				LastException = e;
				return false;
			}

			return ZadostData != null;
		}
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZALOZIT;
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Alergie_Zalozit>();
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		public override DTO_SZZ_Alergie_Zalozit ZadostData { get; set; } = new DTO_SZZ_Alergie_Zalozit();
	}
	#endregion

	#region Service_SZZ_Alergie_Obnovit
	/// <summary>
	/// Restore takes the ZmenaStavu DTO rather than a full allergy record as its request type.
	/// </summary>
	[ComVisible(false)]
	class Service_SZZ_Alergie_Obnovit : ServiceData<DTO_SZZ_Alergie_ZmenaStavu>, IServiceExecutor
	{
		public Service_SZZ_Alergie_Obnovit() { }

		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }

		override public bool FromXml(string xml)
		{
			try {
				ZadostData = DeserializeXml<DTO_SZZ_Alergie_ZmenaStavu>(xml);
			} catch(XmlException e) {
				LastException = e;
				return false;
			} catch (Exception e) {
				LastException = e;
				return false;
			}

			return ZadostData != null;
		}
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_OBNOVIT;
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver();

		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Alergie_ZmenaStavu>();
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();

		/// <summary>
		/// Starts as an empty DTO, so the service already has a non-null request object before
		/// FromXml is called.
		/// </summary>
		public override DTO_SZZ_Alergie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_Alergie_ZmenaStavu();
	}
	#endregion
}
