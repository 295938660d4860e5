/*
 * Forwards each call from a COM client straight to ServiceManager.StartServiceAsync under module
 * SZZ, picking one of the SZZ_EMERGENCY_ALERGIE_* services, and returns the ToString text of
 * whatever that call returns. Operations come in pairs that share one ServicesEnum value. The Xml
 * variant passes COM IStream arguments and the Str variant passes strings, so the same service is
 * reached through two different StartServiceAsync overloads. The only state is the Disposing flag,
 * and none of the service methods read it.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// ComVisible plus the fixed Guid give COM clients a stable class identity, and clients
	/// registered against this class look it up by that Guid.
	/// </summary>
	[ComVisible(true)]
	[Guid("4AE7863C-D3E9-4670-AFC9-EC172D4FC006")]
	public class SZZ_AlergieAsync
	{
		#region IDisposable Support

		/// <summary>
		/// Hidden from COM by ComVisible(false). Only Dispose sets it, and once it is true nothing
		/// resets it.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		/// <summary>
		/// Only flips the flag, and a second call does nothing. The class does not declare
		/// IDisposable, so this method is called by name rather than through a using block.
		/// </summary>
		public void Dispose()
		{
			if (Disposing == false)
			{
				Disposing = true;
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Both streams go to StartServiceAsync unchanged. There is no response stream parameter,
		/// because the only output is the returned string.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// ToString runs on the StartServiceAsync result, so if that result is null, this line
			// throws NullReferenceException to the caller.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_VYHLEDAT,
													config,
													pozadavek).ToString();
		}
		/// <summary>
		/// Same service as VyhledatXml, but the string arguments bind to the string overload of
		/// StartServiceAsync.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_VYHLEDAT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zalozit pair: the same forwarding with SZZ_EMERGENCY_ALERGIE_ZALOZIT. Both members of a
		/// pair must name the same ServicesEnum value.
		/// </summary>
		[ComVisible(true)]
		public System.String ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZALOZIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZalozitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZALOZIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zmenit pair, routed to SZZ_EMERGENCY_ALERGIE_ZMENIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZMENIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZmenitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZMENIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zneplatnit pair, routed to SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZneplatnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zpochybnit pair, routed to SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZpochybnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Obnovit pair, routed to SZZ_EMERGENCY_ALERGIE_OBNOVIT, the last of the six services this
		/// class reaches.
		/// </summary>
		[ComVisible(true)]
		public System.String ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_OBNOVIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ObnovitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_EMERGENCY_ALERGIE_OBNOVIT,
													config,
													pozadavek).ToString();
		}

		#endregion
	}
}
