/*
 * Passes COM calls through to ServiceManager.StartServiceAsync for the SZZ module's
 * SZZ_PREVENCE_KV_RIZIKA_* services and hands back the result as a string. Each of the six
 * operations has an Xml variant taking IStream config and request, and a Str variant taking
 * strings. Both variants of an operation name the same ServicesEnum value, so they differ only in
 * which StartServiceAsync overload is bound. The instance keeps no state besides the Disposing
 * flag, which the forwarding methods ignore.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// The Guid is the COM identity of this class. It must stay distinct from the Guids of the
	/// sibling SZZ classes.
	/// </summary>
	[ComVisible(true)]
	[Guid("C116C92D-B10C-45E6-9575-41911367A924")]
	public class SZZ_KardiovaskularniRizikaAsync
	{
		#region IDisposable Support

		/// <summary>
		/// Excluded from the COM interface. It becomes true on the first Dispose call and stays
		/// true.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		/// <summary>
		/// Sets the flag once and releases nothing. Repeat calls fall through the check, and the
		/// class does not declare IDisposable.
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
		/// Nothing is read from the streams here; they are handed to StartServiceAsync as received.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// The returned string is the ToString of the StartServiceAsync result, and a null
			// result would throw here.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT,
													config,
													pozadavek).ToString();
		}
		/// <summary>
		/// String overload of the same search service; config and request pass through as text.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_VYHLEDAT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zalozit pair on SZZ_PREVENCE_KV_RIZIKA_ZALOZIT. Editing one member without the other
		/// would make the Xml and Str paths reach different services.
		/// </summary>
		[ComVisible(true)]
		public System.String ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZALOZIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZalozitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZALOZIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zmenit pair on SZZ_PREVENCE_KV_RIZIKA_ZMENIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZMENIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZmenitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZMENIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zneplatnit pair on SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZneplatnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zpochybnit pair on SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZpochybnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Obnovit pair on SZZ_PREVENCE_KV_RIZIKA_OBNOVIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_OBNOVIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ObnovitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_PREVENCE_KV_RIZIKA_OBNOVIT,
													config,
													pozadavek).ToString();
		}

		#endregion
	}
}
