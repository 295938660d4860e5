using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Třída obsahující asynchroní metody pro práci s KOL_511_P_UCAST.
	/// </summary>
	[ComVisible(true)]
	[Guid("58020B92-BB49-434E-8191-6652F2C0C320")]
	public class SZZ_Screening_Karcinom_Plic_UcastAsync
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
			// A repeated Dispose returns here and leaves the object as it is; this class holds
			// nothing else to release.
			if (Disposing)
			{
				return;
			}

			// This class only sets the flag here; nothing in it reads Disposing, so the methods
			// below still start services after Dispose.
			Disposing = true;
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_UCAST pro dané parametry.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// StartServiceAsync returns a value that is turned into text with ToString; the caller
			// gets back a GUID string to look up the result later, not the data itself.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_VYHLEDAT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_UCAST pro dané parametry.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string VyhledatStr(string config, string pozadavek)
		{
			// The string form returns the same kind of GUID string as the stream form; there is no
			// out parameter and no error flag here.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_VYHLEDAT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// Each asynchronous method starts one service and returns its GUID string; the service
			// values must match those used by the synchronous class
			// SZZ_Screening_Karcinom_Plic_Ucast.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZALOZIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZalozitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZALOZIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZMENIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZmenitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZMENIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// Invalidate, dispute and restore differ only in the ServicesEnum value passed on.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZneplatnitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZNEPLATNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZpochybnitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_ZPOCHYBNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_OBNOVIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_UCAST.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ObnovitStr(string config, string pozadavek)
		{
			// Restore in string form uses the same service value as ObnovitXml.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_UCAST_OBNOVIT, config, pozadavek).ToString();
		}
	}
}
