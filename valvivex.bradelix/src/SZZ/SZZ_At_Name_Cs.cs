/*
 * Exposes the SZZ health-record operations to COM clients as thin wrappers. Each method passes a
 * module value, an operation value and the caller's config, request and response straight to
 * ServiceManager.StartService, and returns its Int32 result unchanged. Every operation has two
 * forms: an Xml form that passes IStream objects, and a Str form that passes strings and receives
 * the response through an out parameter. SZZ_Services gathers the SZZ sub-objects, including a
 * SZZ_ZdravotniZaznam, under one root object and disposes them in a fixed order.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Code compiled against this class gets an Obsolete warning, but COM callers do not. The Guid
    /// is the identity COM registrations use for the class, so changing it breaks existing
    /// registrations.
    /// </summary>
    [Obsolete("Použijte v2 API – samostatné moduly Prevence a Screeningy.")]
	[ComVisible(true)]
	[Guid("9EE8E376-473F-458E-8109-1D5FA0FE8B4A")]
    public class SZZ_ZdravotniZaznam : IDisposable
	{
		/// <summary>
		/// The flag is hidden from COM, while Dispose stays visible. It is set only after
		/// Async.Dispose returns, so if that call throws, a later Dispose tries again.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;
		public void Dispose()
		{
			if (Disposing)
				return;
			Async.Dispose();
			Disposing = true;
		}

		[ComVisible(true)]
		public SZZ_ZdravotniZaznamAsync Async { get; set; } = new SZZ_ZdravotniZaznamAsync();

		/// <summary>
		/// The Xml and Str forms of an operation share one service value and differ only in
		/// transport. Streams are handed on as given, while the Str form gets its response back in
		/// the out parameter.
		/// </summary>
		[ComVisible(true)]
		public Int32 VyhledatXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 VyhledatStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_VYHLEDAT, config, pozadavek, out response);
		}
	
		[ComVisible(true)]
		public Int32 ZalozitXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 ZalozitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZALOZIT, config, pozadavek, out response);
		}
	
		[ComVisible(true)]
		public Int32 ZmenitXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 ZmenitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZMENIT, config, pozadavek, out response);
		}
	
		[ComVisible(true)]
		public Int32 ZneplatnitXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 ZneplatnitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZNEPLATNIT, config, pozadavek, out response);
		}
	
		[ComVisible(true)]
		public Int32 ZpochybnitXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 ZpochybnitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_ZPOCHYBNIT, config, pozadavek, out response);
		}
	
		[ComVisible(true)]
		public Int32 ObnovitXml(IStream config, IStream pozadavek, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT, config, pozadavek, response);
		}
		[ComVisible(true)]
		public Int32 ObnovitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_ZDRAVOTNI_ZAZNAM_OBNOVIT, config, pozadavek, out response);
		}
	}
    
    /// <summary>
    /// Unlike SZZ_ZdravotniZaznam, this class does not implement IDisposable, so its Dispose is an
    /// ordinary method that a using block will not call.
    /// </summary>
    [ComVisible(true)]
	[Guid("5D647542-1C62-417B-96C5-1A86AECDD930")]
	public class SZZ_Services
	{
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;
		/// <summary>
		/// Children are disposed in the order written, with Async last. An exception from any child
		/// stops the sequence and leaves Disposing false, so a repeat call disposes the earlier
		/// children again; SZZ_ZdravotniZaznam tolerates that through its own flag. Because the
		/// properties are settable, each one must be non-null when this runs.
		/// </summary>
		public void Dispose()
		{
			if (Disposing)
				return;
			Emergency.Dispose();
			Ciselnik.Dispose();
			LecivePripravky.Dispose();
			ZdravotniZaznam.Dispose();
			Prevence.Dispose();
			Screening.Dispose();
			Async.Dispose();
			Disposing = true;
		}

		[ComVisible(true)]
		public SZZ_Ciselniky Ciselnik { get; set; } = new SZZ_Ciselniky();
		[ComVisible(true)]
		public SZZ_Emergency Emergency { get; set; } = new SZZ_Emergency();
		[ComVisible(true)]
		public SZZ_LecivePripravky LecivePripravky { get; set; } = new SZZ_LecivePripravky();
		[ComVisible(true)]
		public SZZ_ZdravotniZaznam ZdravotniZaznam { get; set; } = new SZZ_ZdravotniZaznam();
		[ComVisible(true)]
		public SZZ_Prevence Prevence { get; set; } = new SZZ_Prevence();
		[ComVisible(true)]
		public SZZ_Screening Screening { get; set; } = new SZZ_Screening();
		[ComVisible(true)]
		public SZZ_ServicesAsync Async { get; set; } = new SZZ_ServicesAsync();

		/// <summary>
		/// The health check has no request body, so null fills the request slot. The as cast gives
		/// that null the stream type here (and the string type below), matching the overloads the
		/// other calls bind to.
		/// </summary>
		[ComVisible(true)]
		public Int32 HealthCheckXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_HEALTH_CHECK, config, null as IStream, response);
		}
		[ComVisible(true)]
		public Int32 HealthCheckStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_HEALTH_CHECK, config, null as string, out response);
		}
	}
}
