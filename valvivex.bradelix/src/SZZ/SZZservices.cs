/*
 * Defines one request class per SZZ operation, each binding a request DTO type, a ServicesEnum
 * value, a contract resolver, a JSON request serializer and a JSON content transformer onto the
 * shared ServiceData base. Every class follows the same path: FromXml parses an XML string into
 * ZadostData through DeserializeXml, stores any exception in LastException and reports success as
 * a bool instead of throwing. The search classes (Vyhledat) use SZZ_JsonWriter and override
 * ModifyRequestQuery to return the path as given, while every other class uses ELP_JsonWriter.
 * Within each area the Obnovit, Zneplatnit and Zpochybnit classes share one ZmenaStavu DTO type
 * and differ only in their ServicesEnum value.
 */
using System;
using System.Reactive.Disposables;
using Newtonsoft.Json;
using valvivex.bradelix.Common;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.Modules;
using valvivex.bradelix.ServerClient;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// ComVisible(false) keeps the type hidden from COM clients. Like the other two Alergie
	/// classes, it tags its overridden configuration members with JsonIgnore so Newtonsoft.Json
	/// leaves them out when it serializes an instance. ZadostData is the only member declared here
	/// without that attribute.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_Alergie_Zmenit : ServiceData<DTO_SZZ_Alergie_Zmenit>, IServiceExecutor
	{
		/// <summary>
		/// The protected setter means only code inside the class hierarchy can assign the request
		/// context. JsonIgnore keeps the context out of the JSON produced for the instance.
		/// </summary>
		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }
		/// <summary>
		/// Parses the XML into a new DTO and, only if that does not throw, assigns it to
		/// ZadostData. On a throw the assignment never happens, so ZadostData keeps its previous
		/// value, which is the empty default instance unless an earlier call succeeded.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_Alergie_Zmenit>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				// Malformed XML and any other failure are handled the same way: the exception is
				// kept in LastException so the caller can inspect it after a false result, and
				// nothing is rethrown.
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			// The Alergie classes also fail on a null result. If DeserializeXml returns null
			// without throwing, ZadostData becomes null and the call returns false, and
			// LastException is left untouched. The other classes in this file return true in that
			// case.
			return ZadostData != null;
		}

		#region [--- implementace ServiceData<DTO_SZZ_Alergie_Zmenit>: IServiceData ---]
		/// <summary>
		/// Classes in this file that share a DTO type differ only in this ServicesEnum value, so it
		/// must be unique to the operation each class represents.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZMENIT;
		/// <summary>
		/// Get-only, so an instance keeps the resolver created at construction. Every class here
		/// builds its own SZZ_ServiceDataContractResolver with a null argument.
		/// </summary>
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		/// <summary>
		/// Alergie requests are written with ELP_JsonWriter. Only the search classes in this file
		/// use SZZ_JsonWriter instead.
		/// </summary>
		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Alergie_Zmenit>();
		/// <summary>
		/// Each instance gets its own JsonContentTransformer from the initializer, and every class
		/// in this file uses that same transformer type.
		/// </summary>
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		/// <summary>
		/// Starts as an empty DTO, so the property is non-null before FromXml runs. A FromXml call
		/// that throws leaves this default in place.
		/// </summary>
		public override DTO_SZZ_Alergie_Zmenit ZadostData { get; set; } = new DTO_SZZ_Alergie_Zmenit();
		#endregion
	}
	/// <summary>
	/// Shares DTO_SZZ_Alergie_ZmenaStavu with the Zpochybnit class below. The two classes are
	/// identical apart from AssignedService, so that value alone decides which operation this
	/// state-change payload is bound to.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_Alergie_Zneplatnit : ServiceData<DTO_SZZ_Alergie_ZmenaStavu>, IServiceExecutor
	{
		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }
		/// <summary>
		/// Follows the same parse, failure and null rules as the Zmenit class above, applied to the
		/// shared state-change DTO.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_Alergie_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return ZadostData != null;
		}

		#region [--- implementace ServiceData<DTO_SZZ_Alergie_ZmenaStavu>: IServiceData ---]
		/// <summary>
		/// SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT here, against SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT in the
		/// next class, is the one setting that separates the two.
		/// </summary>
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT;
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Alergie_ZmenaStavu>();
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_Alergie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_Alergie_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Last of the three Alergie classes. It repeats the JsonIgnore tagging, the ZadostInfo
	/// override and the null check on the parse result.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_Alergie_Zpochybnit : ServiceData<DTO_SZZ_Alergie_ZmenaStavu>, IServiceExecutor
	{
		[JsonIgnore]
		public override IRequestContext ZadostInfo { get; protected set; }
		/// <summary>
		/// Returns false when parsing throws or yields null. On a throw, the previous ZadostData
		/// stays in place.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_Alergie_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return ZadostData != null;
		}
		#region [--- implementace ServiceData<DTO_SZZ_Alergie_ZmenaStavu>: IServiceData ---]
		[JsonIgnore]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT;
		[JsonIgnore]
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		[JsonIgnore]
		protected override IRequestSerializer<DTO_SZZ_Alergie_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_Alergie_ZmenaStavu>();
		[JsonIgnore]
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_Alergie_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_Alergie_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Search request for the Prevence area. Unlike the Alergie classes, it has no JsonIgnore
	/// attributes and no ZadostInfo override of its own.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_Prevence_Vyhledat : ServiceData<DTO_SZZ_Prevence_Vyhledat>, IServiceExecutor
	{
		/// <summary>
		/// Overrides the base hook so the path string comes back unchanged; for example, "/a?b=1"
		/// is returned as "/a?b=1". The same pass-through override appears on all three search
		/// classes here.
		/// </summary>
		protected override string ModifyRequestQuery(string pathString) { return pathString; }
		/// <summary>
		/// Counts a parse as successful whenever DeserializeXml does not throw.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_Prevence_Vyhledat>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			// A null result from DeserializeXml is stored in ZadostData and still reported as
			// true. Callers therefore cannot rely on a non-null ZadostData after a true result, as
			// they can with the Alergie classes.
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_Prevence_Vyhledat>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_VYHLEDAT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		/// <summary>
		/// Search requests use SZZ_JsonWriter, while create, change and state-change requests use
		/// ELP_JsonWriter.
		/// </summary>
		protected override IRequestSerializer<DTO_SZZ_Prevence_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_Prevence_Vyhledat>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_Prevence_Vyhledat ZadostData { get; set; } = new DTO_SZZ_Prevence_Vyhledat();
		#endregion
	}
	/// <summary>
	/// First of three KardiovaskularniRizika state-change classes (Obnovit, Zneplatnit, Zpochybnit)
	/// built on DTO_SZZ_KardiovaskularniRizika_ZmenaStavu. They differ only in AssignedService.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Obnovit : ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>, IServiceExecutor
	{
		/// <summary>
		/// Returns true after any parse that does not throw, following the Prevence rule rather
		/// than the null check of the Alergie classes.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>: IServiceData ---]
		/// <summary>
		/// The Obnovit entry for this area. Swapping it for the Zneplatnit or Zpochybnit value
		/// would make this class indistinguishable from the corresponding sibling.
		/// </summary>
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_OBNOVIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Search request for the KardiovaskularniRizika area, set up like the Prevence search with a
	/// pass-through ModifyRequestQuery and SZZ_JsonWriter.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Vyhledat : ServiceData<DTO_SZZ_KardiovaskularniRizika_Vyhledat>, IServiceExecutor
	{
		protected override string ModifyRequestQuery(string pathString) { return pathString; }
		/// <summary>
		/// If parsing throws, the exception goes to LastException and ZadostData keeps its earlier
		/// value.
		/// </summary>
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_Vyhledat>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_Vyhledat>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		/// <summary>
		/// The search serializer, SZZ_JsonWriter, matches the one used by the other two search
		/// classes in this file.
		/// </summary>
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_KardiovaskularniRizika_Vyhledat>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_Vyhledat ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_Vyhledat();
		#endregion
	}
	/// <summary>
	/// Create request with its own DTO type, written through ELP_JsonWriter.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Zalozit : ServiceData<DTO_SZZ_KardiovaskularniRizika_Zalozit>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				// When deserialization throws, ZadostData keeps the empty DTO from its
				// initializer, or the result of an earlier successful call.
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_Zalozit>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_Zalozit>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZALOZIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_KardiovaskularniRizika_Zalozit>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_Zalozit ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_Zalozit();
		#endregion
	}
	/// <summary>
	/// Change request with its own DTO type, separate from the shared state-change DTO used by
	/// Obnovit, Zneplatnit and Zpochybnit.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Zmenit : ServiceData<DTO_SZZ_KardiovaskularniRizika_Zmenit>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				// Replaces the whole DTO rather than merging into it, so fields from an earlier
				// parse do not carry over.
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_Zmenit>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_Zmenit>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZMENIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_KardiovaskularniRizika_Zmenit>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_Zmenit ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_Zmenit();
		#endregion
	}
	/// <summary>
	/// Shares its DTO and serializer with the Obnovit and Zpochybnit classes.
	/// SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT is its only distinguishing setting.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Zneplatnit : ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Third class on the shared KardiovaskularniRizika state-change DTO, distinguished by
	/// SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_KardiovaskularniRizika_Zpochybnit : ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_KardiovaskularniRizika_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_KardiovaskularniRizika_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_KardiovaskularniRizika_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Opens the OckovaniHpv group, which mirrors the KardiovaskularniRizika group: three
	/// state-change classes on one ZmenaStavu DTO, plus search, create and change classes with
	/// their own DTOs.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Obnovit : ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			// True is returned on any non-throwing parse, including one that yields null.
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_OBNOVIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_OckovaniHpv_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Search request for the OckovaniHpv area, with the same pass-through query override and
	/// SZZ_JsonWriter as the other searches.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Vyhledat : ServiceData<DTO_SZZ_OckovaniHpv_Vyhledat>, IServiceExecutor
	{
		/// <summary>
		/// The path is returned untouched, so the query string is whatever reaches this hook.
		/// </summary>
		protected override string ModifyRequestQuery(string pathString) { return pathString; }
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_Vyhledat>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}

			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_Vyhledat>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_VYHLEDAT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_Vyhledat> RequestSerializer { get; set; } = new SZZ_JsonWriter<DTO_SZZ_OckovaniHpv_Vyhledat>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_Vyhledat ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_Vyhledat();
		#endregion
	}
	/// <summary>
	/// Create request for OckovaniHpv, with its own DTO and the ELP_JsonWriter serializer.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Zalozit : ServiceData<DTO_SZZ_OckovaniHpv_Zalozit>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_Zalozit>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_Zalozit>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZALOZIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_Zalozit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_OckovaniHpv_Zalozit>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_Zalozit ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_Zalozit();
		#endregion
	}
	/// <summary>
	/// Change request for OckovaniHpv. Its DTO type is used by no other class in this file.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Zmenit : ServiceData<DTO_SZZ_OckovaniHpv_Zmenit>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_Zmenit>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_Zmenit>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZMENIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_Zmenit> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_OckovaniHpv_Zmenit>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_Zmenit ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_Zmenit();
		#endregion
	}
	/// <summary>
	/// Shares DTO_SZZ_OckovaniHpv_ZmenaStavu with the Obnovit and Zpochybnit classes. Only
	/// SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT sets it apart.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Zneplatnit : ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZNEPLATNIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_OckovaniHpv_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// Last of the three OckovaniHpv state-change classes, distinguished by
	/// SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_OckovaniHpv_Zpochybnit : ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_OckovaniHpv_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_OckovaniHpv_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_OCKOVANI_HPV_ZPOCHYBNIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_OckovaniHpv_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_OckovaniHpv_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		public override DTO_SZZ_OckovaniHpv_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_OckovaniHpv_ZmenaStavu();
		#endregion
	}
	/// <summary>
	/// The only PreventivniProhlidka_001 class in this file, bound to SZZ_PREVENCE_PP_OBNOVIT. No
	/// other class here uses its ZmenaStavu DTO.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Service_SZZ_PreventivniProhlidka_001_Obnovit : ServiceData<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>, IServiceExecutor
	{
		public override bool FromXml(string xml)
		{
			try
			{
				ZadostData = this.DeserializeXml<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>(xml);
			}
			catch (System.Xml.XmlException ex)
			{
				LastException = ex;
				return false;
			}
			catch (Exception ex)
			{
				LastException = ex;
				return false;
			}
			// As in the other non-Alergie classes, true is returned whenever DeserializeXml does
			// not throw.
			return true;
		}
		#region [--- implementace ServiceData<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>: IServiceData ---]
		protected override ServicesEnum AssignedService { get; set; } = ServicesEnum.SZZ_PREVENCE_PP_OBNOVIT;
		public override IServiceDataContractResolver ContractResolver { get; } = new SZZ_ServiceDataContractResolver(null);
		protected override IRequestSerializer<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu> RequestSerializer { get; set; } = new ELP_JsonWriter<DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu>();
		protected override IContentTransformer ContentTransformer { get; set; } = new JsonContentTransformer();
		/// <summary>
		/// Initialized to an empty DTO, so ZadostData is non-null until a FromXml call assigns a
		/// parsed result.
		/// </summary>
		public override DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu ZadostData { get; set; } = new DTO_SZZ_PreventivniProhlidka_001_ZmenaStavu();
		#endregion
	}
}
