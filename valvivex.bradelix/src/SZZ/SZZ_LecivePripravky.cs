/*
 * Offers COM clients blocking calls to the SZZ_LECIVE_PRIPRAVKY_* services through
 * ServiceManager.StartService, each returning the int that StartService returns. Xml variants take
 * a third IStream for the response. Str variants return the response through an out string. Each
 * instance also owns an SZZ_LecivePripravkyAsync, created with it and exposed as Async, which
 * reaches the same six services through StartServiceAsync. Dispose cascades to that object before
 * marking this one disposed.
 */
using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// The Guid fixes the COM identity. Implementing IDisposable lets .NET callers wrap the object
	/// in a using block.
	/// </summary>
	[ComVisible(true)]
	[Guid("5977F959-64BA-4B78-AADB-DCF8BDA4ACB4")]
	public class SZZ_LecivePripravky : System.IDisposable
	{
		#region IDisposable Support

		/// <summary>
		/// Set only by Dispose, after Async has been disposed; no service method checks it.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		/// <summary>
		/// Disposes the Async object first, then sets the flag. If Async.Dispose throws, the flag
		/// stays false and a later call tries again. A second successful call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (Disposing == false)
			{
				// Async has a public setter, so this disposes whatever object is currently
				// assigned. If Async was set to null, this throws NullReferenceException.
				Async.Dispose();

				Disposing = true;
			}
		}

		#endregion

		#region public properties

		/// <summary>
		/// Created once per instance by the initializer. Its methods return a string instead of the
		/// int code.
		/// </summary>
		[ComVisible(true)]
		public SZZ_LecivePripravkyAsync Async { get; set; } = new SZZ_LecivePripravkyAsync();

		#endregion

		#region public methods

		/// <summary>
		/// The caller supplies the response stream, and StartService receives it alongside config
		/// and request. The int from StartService is passed back unchanged.
		/// </summary>
		[ComVisible(true)]
		public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config,
								System.Runtime.InteropServices.ComTypes.IStream pozadavek,
								System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_VYHLEDAT,
												config,
												pozadavek,
												response);
		}
		/// <summary>
		/// String form: response is an out parameter filled by StartService, so the caller reads it
		/// after the call together with the returned int.
		/// </summary>
		[ComVisible(true)]
		public int VyhledatStr(System.String config,
								System.String pozadavek,
								out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_VYHLEDAT,
												config,
												pozadavek,
												out response);
		}

		/// <summary>
		/// Zalozit pair on SZZ_LECIVE_PRIPRAVKY_ZALOZIT, the same shape as Vyhledat: a response
		/// stream or an out string, plus the int result.
		/// </summary>
		[ComVisible(true)]
		public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config,
								System.Runtime.InteropServices.ComTypes.IStream pozadavek,
								System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZALOZIT,
												config,
												pozadavek,
												response);
		}
		[ComVisible(true)]
		public int ZalozitStr(System.String config,
								System.String pozadavek,
								out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZALOZIT,
												config,
												pozadavek,
												out response);
		}

		/// <summary>
		/// Zmenit pair on SZZ_LECIVE_PRIPRAVKY_ZMENIT.
		/// </summary>
		[ComVisible(true)]
		public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config,
								System.Runtime.InteropServices.ComTypes.IStream pozadavek,
								System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZMENIT,
												config,
												pozadavek,
												response);
		}
		[ComVisible(true)]
		public int ZmenitStr(System.String config,
								System.String pozadavek,
								out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZMENIT,
												config,
												pozadavek,
												out response);
		}

		/// <summary>
		/// Zneplatnit pair on SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT.
		/// </summary>
		[ComVisible(true)]
		public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
									System.Runtime.InteropServices.ComTypes.IStream pozadavek,
									System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT,
												config,
												pozadavek,
												response);
		}
		[ComVisible(true)]
		public int ZneplatnitStr(System.String config,
									System.String pozadavek,
									out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZNEPLATNIT,
												config,
												pozadavek,
												out response);
		}

		/// <summary>
		/// Zpochybnit pair on SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT.
		/// </summary>
		[ComVisible(true)]
		public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config,
									System.Runtime.InteropServices.ComTypes.IStream pozadavek,
									System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT,
												config,
												pozadavek,
												response);
		}
		[ComVisible(true)]
		public int ZpochybnitStr(System.String config,
									System.String pozadavek,
									out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_ZPOCHYBNIT,
												config,
												pozadavek,
												out response);
		}

		/// <summary>
		/// Obnovit pair on SZZ_LECIVE_PRIPRAVKY_OBNOVIT. Its async counterpart is the method of the
		/// same name on Async.
		/// </summary>
		[ComVisible(true)]
		public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config,
								System.Runtime.InteropServices.ComTypes.IStream pozadavek,
								System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_OBNOVIT,
												config,
												pozadavek,
												response);
		}
		[ComVisible(true)]
		public int ObnovitStr(System.String config,
								System.String pozadavek,
								out System.String response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ,
												ServicesEnum.SZZ_LECIVE_PRIPRAVKY_OBNOVIT,
												config,
												pozadavek,
												out response);
		}

		#endregion
	}
}
