using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
	/// <summary>
	/// Třída obsahující asynchroní metody pro práci s KOL_511_P_VYSETRENI.
	/// </summary>
	[ComVisible(true)]
	[Guid("8E3B5F1D-A2C7-4D96-B0E8-5A1C9F3D7B24")]
	public class SZZ_Screening_Karcinom_Plic_PneumologickeVysetreniAsync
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
			// A repeated Dispose returns here without doing anything; this class holds nothing
			// else to release.
			if (Disposing)
			{
				return;
			}

			// Only the flag changes here; the methods below do not read it, so they still start
			// services after Dispose.
			Disposing = true;
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_VYSETRENI pro dané parametry.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// The value turned into text with ToString is the GUID string the host uses to fetch
			// the result later; an error in the service does not show up here as an int flag.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_VYHLEDAT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která vrací položky z číselníku KOL_511_P_VYSETRENI pro dané parametry.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string VyhledatStr(string config, string pozadavek)
		{
			// The string form returns the same kind of GUID string as VyhledatXml.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_VYHLEDAT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// The service values must stay the same as in
			// SZZ_Screening_Karcinom_Plic_PneumologickeVysetreni, so the synchronous and
			// asynchronous calls run the same operation.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZALOZIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, založí novou položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZalozitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZALOZIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZMENIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která mění položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZmenitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZMENIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZneplatnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			// Invalidate, dispute and restore differ only in the ServicesEnum value passed on.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZNEPLATNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zneplatňuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZneplatnitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZNEPLATNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZpochybnitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZPOCHYBNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která zpochybňuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ZpochybnitStr(string config, string pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_ZPOCHYBNIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Stream s konfigurací metody.</param>
		/// <param name="pozadavek">Stream s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ObnovitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_OBNOVIT, config, pozadavek).ToString();
		}

		/// <summary>
		/// Metoda, která obnovuje položku v číselníku KOL_511_P_VYSETRENI.
		/// </summary>
		/// <param name="config">Řetězec s konfigurací metody.</param>
		/// <param name="pozadavek">Řetězec s požadavkem na metodu.</param>
		/// <returns>Řetězec s GUID skriptu s výsledkem.</returns>
		[ComVisible(true)]
		public string ObnovitStr(string config, string pozadavek)
		{
			// Restore in string form uses the same service value as ObnovitXml.
			return ServiceManager.StartServiceAsync(ModulesEnum.SZZ, ServicesEnum.SZZ_SCREENING_PLIC_PNEUMOLOGICKE_OBNOVIT, config, pozadavek).ToString();
		}
	}
}
