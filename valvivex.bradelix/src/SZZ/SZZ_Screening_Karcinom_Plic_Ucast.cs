using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Třída obsahující metody pro práci s KOL_511_P_UCAST.
	/// </summary>
	[ComVisible(true)]
	[Guid("9C1D60C3-3F1F-4FC8-9BAC-193F281928AE")]
	public class SZZ_Screening_Karcinom_Plic_Ucast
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

			// The flag is set before Async is disposed, so a repeated Dispose that comes in while
			// Async.Dispose is running returns instead of disposing Async again.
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
		public SZZ_Screening_Karcinom_Plic_UcastAsync Async { get; set; } = new SZZ_Screening_Karcinom_Plic_UcastAsync();

		#region Vyhledat

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_UCAST pro dané parametry.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// The int error flag from ServiceManager is returned unchanged; the reply is written
			// into the response stream the caller supplies.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_VYHLEDAT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_UCAST pro dané parametry.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int VyhledatStr(string config, string pozadavek, out string response)
		{
			// The reply comes back through the out parameter, so response is always assigned when
			// the call returns, even when the flag reports an error.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_VYHLEDAT, config, pozadavek, out response);
		}

		#endregion Vyhledat

		#region Zalozit

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// Create, change, invalidate, dispute and restore share this shape and differ only in
			// the ServicesEnum value, which must match the one used by
			// SZZ_Screening_Karcinom_Plic_UcastAsync.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZALOZIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZalozitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZALOZIT, config, pozadavek, out response);
		}

		#endregion Zalozit

		#region Zmenit

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZMENIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZmenitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZMENIT, config, pozadavek, out response);
		}

		#endregion Zmenit

		#region Zneplatnit

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			// Invalidate is its own service value; this wrapper adds no check of its own and only
			// forwards the request.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZneplatnitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT, config, pozadavek, out response);
		}

		#endregion Zneplatnit

		#region Zpochybnit

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZPOCHYBNIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ZpochybnitStr(string config, string pozadavek, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZPOCHYBNIT, config, pozadavek, out response);
		}

		#endregion Zpochybnit

		#region Obnovit

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <param name="response">Stream s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek, System.Runtime.InteropServices.ComTypes.IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_OBNOVIT, config, pozadavek, response);
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <param name="response">Řetězec s odpovědí metody.</param>
		/// <returns>Příznak chyby metody.</returns>
		[ComVisible(true)]
		public int ObnovitStr(string config, string pozadavek, out string response)
		{
			// Restore in string form uses the same service value as ObnovitXml.
			return ServiceManager.StartService(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_OBNOVIT, config, pozadavek, out response);
		}

		#endregion Obnovit
	}
}
