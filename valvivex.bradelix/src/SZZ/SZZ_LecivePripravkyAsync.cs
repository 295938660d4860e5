/*
 * Gives COM clients non-blocking-style entry points to the SZZ_LECIVE_PRIPRAVKY_* services by
 * forwarding to ServiceManager.StartServiceAsync and returning the result's ToString text. Each
 * operation has an Xml variant with IStream config and request, and a Str variant with strings,
 * both on the same ServicesEnum value. Instances are normally created by SZZ_LecivePripravky,
 * whose Dispose calls this class's Dispose. The Disposing flag is the only state and is not
 * consulted by the forwarding methods.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Declares IDisposable, which lets SZZ_LecivePripravky.Dispose call Dispose on this object
	/// through its Async property.
	/// </summary>
	[ComVisible(true)]
	[Guid("AA711DE5-4569-4A23-81F3-23A2C6548347")]
	public class SZZ_LecivePripravkyAsync : System.IDisposable
	{
		#region IDisposable Support

		/// <summary>
		/// Hidden from COM. It turns true on the first Dispose and never back.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		/// <summary>
		/// Only sets the flag, so the owner's cascade succeeds. Calling it again does nothing.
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
		/// Unlike the blocking SZZ_LecivePripravky.VyhledatXml, this takes no response stream and
		/// returns no int; the string is the only output.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// A null result from StartServiceAsync would make ToString throw here rather than
			// return null to the COM caller.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_VYHLEDAT,
													config,
													pozadavek).ToString();
		}
		/// <summary>
		/// String variant of the same search; the arguments select the string overload of
		/// StartServiceAsync.
		/// </summary>
		[ComVisible(true)]
		public System.String VyhledatStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_VYHLEDAT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zalozit pair on SZZ_LECIVE_PRIPRAVKY_ZALOZIT, the same enum value the blocking class
		/// uses for its Zalozit pair.
		/// </summary>
		[ComVisible(true)]
		public System.String ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZALOZIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZalozitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZALOZIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zmenit pair on SZZ_LECIVE_PRIPRAVKY_ZMENIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZMENIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZmenitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZMENIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Zneplatnit pair on SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZneplatnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT,
													config,
													pozadavek).ToString();
		}
		/// <summary>
		/// Zpochybnit pair on SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ZpochybnitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT,
													config,
													pozadavek).ToString();
		}

		/// <summary>
		/// Obnovit pair on SZZ_LECIVE_PRIPRAVKY_OBNOVIT.
		/// </summary>
		[ComVisible(true)]
		public System.String ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_OBNOVIT,
													config,
													pozadavek).ToString();
		}
		[ComVisible(true)]
		public System.String ObnovitStr(System.String config, System.String pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ,
													ServicesEnum.SZZ_LECIVE_PRIPRAVKY_OBNOVIT,
													config,
													pozadavek).ToString();
		}

		#endregion
	}
}
