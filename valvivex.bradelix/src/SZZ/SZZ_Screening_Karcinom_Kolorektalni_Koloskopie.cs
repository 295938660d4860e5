using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Třída obsahující metody pro práci s Koloskopie.
	/// </summary>
	[ComVisible(true)]
	[Guid("A3F72B14-9E5C-4D81-B6A0-2C8D1F3E7B09")]
	public class SZZ_Screening_Karcinom_Kolorektalni_Koloskopie
	{
		/// <summary>
		/// Property, která vrací true, pokud je služba už zničená.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; }

		/// <summary>
		/// Metoda, která zničí objekt.
		/// </summary>
		public void Dispose()
		{
			// Dispose can be called more than once from the host; the flag makes every call after
			// the first return at once, so the Async object is disposed only one time.
			if (Disposing)
			{
				return;
			}

			// The flag is set before Async is disposed, so a second Dispose that comes in while
			// Async.Dispose is running sees true and returns instead of disposing Async again.
			Disposing = true;
			// Async is a public settable property, so this disposes whatever object it holds at
			// this moment; if the host has set it to null, this line throws a
			// NullReferenceException.
			Async.Dispose();
		}

		/// <summary>
		/// Property, která vrací obsluhu asynchroních metod.
		/// </summary>
		[ComVisible(true)]
		public SZZ_Screening_Karcinom_Kolorektalni_KoloskopieAsync Async { get; set; } = new SZZ_Screening_Karcinom_Kolorektalni_KoloskopieAsync();

		#region Vyhledat

		/// <summary>
		/// Metoda, která vrací položky z číselníku Koloskopie pro dané parametry.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// The result is the int error flag from ServiceManager and is passed on unchanged; the
			// reply is written into the response stream the caller supplies, not returned.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku Koloskopie pro dané parametry.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int VyhledatStr(string config, string pozadavek, out string response)
		{
			// This is the string form of the same search service; the reply comes back through the
			// out parameter, so response is always assigned when the call returns, even when the
			// flag reports an error.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_VYHLEDAT, config, pozadavek, out response);
		}

		#endregion Vyhledat

		#region Zalozit

		/// <summary>
		/// Metoda, založí novou položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// Create, change, invalidate, dispute and restore all share this shape and differ only
			// in the ServicesEnum value; giving one method the wrong value sends it to a different
			// operation on the same record type.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZALOZIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZalozitStr(string config, string pozadavek, out string response)
		{
			// This uses the same service value as ZalozitXml, so the string form and the stream
			// form of create always reach the same operation.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZALOZIT, config, pozadavek, out response);
		}

		#endregion Zalozit

		#region Zmenit

		/// <summary>
		/// Metoda, která mění položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZMENIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZmenitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZMENIT, config, pozadavek, out response);
		}

		#endregion Zmenit

		#region Zneplatnit

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// Invalidate is a separate service from dispute and restore; this wrapper adds no
			// check of its own and only forwards the request.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZNEPLATNIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZneplatnitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZNEPLATNIT, config, pozadavek, out response);
		}

		#endregion Zneplatnit

		#region Zpochybnit

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZPOCHYBNIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZpochybnitStr(string config, string pozadavek, out string response)
		{
			// The string form of dispute uses the same service value as ZpochybnitXml.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_ZPOCHYBNIT, config, pozadavek, out response);
		}

		#endregion Zpochybnit

		#region Obnovit

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku Koloskopie.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ObnovitStr(string config, string pozadavek, out string response)
		{
			// The string form of restore uses the same service value as ObnovitXml.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_KOLOSKOPIE_OBNOVIT, config, pozadavek, out response);
		}

		#endregion Obnovit
	}
}
