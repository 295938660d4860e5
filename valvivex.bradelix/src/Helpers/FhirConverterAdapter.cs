using valvivex.lib;
using valvivex.lib.cgmserver;
using valvivex.lib.Interfaces;
using VALVIVEX.Tools.raldezo;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Helpers
{
	[ComVisible(false)]
	internal class FhirConverterAdapter : IDisposable
	{
		static int _serverId = 1;
		public static int ServerId
		{
			get { return _serverId; }
			set { _serverId = value; }
		}

		public bool Disposing { get; private set; }

		/// <summary>
		/// Taken from ComStarterCore each time it is read.
		/// </summary>
		static IInitializeDoc initializeDoc => ComStarterCore.StaticInitializeDoc;

		static IFhirConverter_v3 _converter = null;
		public static IFhirConverter_v3 FhirConverter
		{
			get
			{
				// If the FHIR types are missing, null is returned without touching the container.
				if (!IsFhirAvailable) return null;
				if (_converter == null)
				{
					ResolveConverter();
				}
				return _converter;
			}
			private set { _converter = value; }
		}

		/// <summary>
		/// Inner method that creates the container and resolves the FHIR converter.
		/// Isolated so that missing FHIR DLLs only fail at runtime (not at class load time).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ResolveConverter()
		{
			try
			{
				var container = new ValvivexContainer();
				var resolved = container.Resolve<IFhirConverter>();
				// Only a v3 implementation is kept; otherwise the field stays null and is resolved
				// again on the next access.
				if (resolved is IFhirConverter_v3 v3)
				{
					_converter = v3;
					_converter.ServerId = ServerId;
				}

				(_converter as IServerCoreServiceClient)?.SetServerCoreService(serverCoreService);
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				_converter = null;
			}
		}

		/// <summary>
		/// Detection runs only once; the result is cached for the life of the process.
		/// </summary>
		static bool? _isFhirAvailable = null;
		public static bool IsFhirAvailable
		{
			get
			{
				if (_isFhirAvailable == null)
				{
					_isFhirAvailable = DetectFhirAvailable();
				}
				return _isFhirAvailable.Value;
			}
		}

		private static bool DetectFhirAvailable()
		{
			try
			{
				var iServerCoreAsm = typeof(IServerCoreService).Assembly;
				// Looks the type up by name so no FHIR type has to load when the assembly lacks
				// it.
				return iServerCoreAsm.GetType("valvivex.lib.Interfaces.IFhirConverter_v3") != null;
			}
			catch (Exception ex)
			{
				logger.Logger.Exception(ex);
				return false;
			}
		}

		/// <summary>
		/// Returns true when the exception is caused by missing/incompatible FHIR DLLs
		/// and the caller should fall back gracefully instead of crashing.
		/// </summary>
		private static bool IsFhirLoadException(Exception ex)
		{
			return ex is TypeLoadException
				|| ex is MissingMethodException
				|| ex is MissingMemberException
				|| ex is FileNotFoundException
				|| ex is FileLoadException;
		}

		/// <summary>
		/// Wraps a delegate that returns JObject with safety checks.
		/// Returns null when FHIR is unavailable or cannot be loaded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static JObject SafeConvert(Func<JObject> convert)
		{
			// Load failures and all other errors alike are logged and turned into null.
			if (!IsFhirAvailable) return null;
			try
			{
				return convert();
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				return null;
			}
			catch (Exception ex) when (!IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				return null;
			}
		}

		/// <summary>
		/// Wraps a delegate (void) with safety checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SafeInvoke(Action action)
		{
			// Only load-related exceptions are caught here; other exceptions reach the caller.
			if (!IsFhirAvailable) return;
			try
			{
				action();
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Each access sets ServerId to 1 on the shared converter, overwriting the ServerId
		/// property value.
		/// </summary>
		public static IFhirConverter_v3 FhirConverterV3 => IsFhirAvailable ? ResolveConverterV3() : null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IFhirConverter_v3 ResolveConverterV3()
		{
			try
			{
				var converter = FhirConverter;
				if (converter != null) converter.ServerId = 1;
				return converter;
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				return null;
			}
		}

		static IServerCoreService serverCoreService = null;
		internal static void SetServerCoreService(IServerCoreService _serverCoreService)
		{
			// Stored even when FHIR is absent, so a converter resolved later still receives it.
			serverCoreService = _serverCoreService;
			if (!IsFhirAvailable) return;
			PropagateServerCoreService(_serverCoreService);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PropagateServerCoreService(IServerCoreService _serverCoreService)
		{
			try
			{
				(_converter as IServerCoreServiceClient)?.SetServerCoreService(_serverCoreService);
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
			}
		}

		public void Dispose()
		{
			// Guards against repeated disposal; the converter is shared, so disposing here affects
			// every user of it.
			if (Disposing) return;
			Disposing = true;
			SafeInvoke(() => FhirConverter?.Dispose());
		}

		// ---------------------------------------------------------------
		// Public API — each guarded with safety checks
		// ---------------------------------------------------------------

		public static JObject FromXmlEncodeRemote(IStream xmlConfig, IStream xmlData, IServerCoreService coreService)
			=> SafeConvert(() => FhirConverterV3?.ConvertRemote(xmlConfig, xmlData, coreService, initializeDoc));

		public static JObject FromXmlEncodeRemote(string xmlConfig, string xmlData, IServerCoreService coreService)
			=> SafeConvert(() => FhirConverterV3?.ConvertRemote(xmlConfig, xmlData, coreService, initializeDoc));

		/// <summary>
		/// Returns null without converting when FHIR is unavailable; outputFilePath is then left
		/// unchanged.
		/// </summary>
		public static string ConvertToPdf(byte[] fhirBundle, int serverId, ref string outputFilePath)
			=> IsFhirAvailable ? ConvertToPdfCore(fhirBundle, serverId, ref outputFilePath) : null;

		public static string ConvertToPdf(byte[] fhirBundle, IFhirConvertMetadata metadata, ref string outputFilePath)
			=> IsFhirAvailable ? ConvertToPdfCore(fhirBundle, metadata, ref outputFilePath) : null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ConvertToPdfCore(byte[] fhirBundle, int serverId, ref string outputFilePath)
		{
			try
			{
				return FhirConverterV3?.ConvertToPdf(fhirBundle, serverId, ref outputFilePath, initializeDoc);
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string ConvertToPdfCore(byte[] fhirBundle, IFhirConvertMetadata metadata, ref string outputFilePath)
		{
			try
			{
				// A null path is replaced by an empty string before the converter is called.
				if (outputFilePath is null) outputFilePath = string.Empty;
				return FhirConverterV3?.ConvertToPdf(fhirBundle, metadata, ref outputFilePath, initializeDoc);
			}
			catch (Exception ex) when (IsFhirLoadException(ex))
			{
				logger.Logger.Exception(ex);
				return null;
			}
		}
	}
}
