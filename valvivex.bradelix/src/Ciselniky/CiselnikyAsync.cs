/*
 * Exposes code-list lookups to COM clients as pairs of methods: one takes the configuration as a
 * COM IStream, the other as a string. Each method forwards to ServiceManager.StartServiceAsync
 * with a fixed module and service identifier. It then turns whatever that call returns into text
 * with ToString and uppercases it. No state is kept between calls, so the methods can be called in
 * any order and each call stands alone. Most lookups go to the KRZP module, but four pairs in the
 * middle go to KRPZS, so a new pair must name the module that owns its service.
 */
using System;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Ciselniky
{
	/// <summary>
	/// COM-visible entry point that holds no state besides the Disposing flag, so one instance can
	/// serve any number of lookups from a COM client.
	/// </summary>
	[ComVisible(true)]
	public class CiselnikyAsync : IDisposable
	{
		/// <summary>
		/// The IStream overload passes the stream straight to the service manager. C# picks the
		/// matching StartServiceAsync overload from the argument's static type, so each IStream and
		/// string variant reaches the same service with differently typed input. Nothing here
		/// awaits; the returned value is converted to text at once.
		/// </summary>
		[ComVisible(true)]
		public string DruhDokladuXml(IStream config)
		{
			// ToUpper with no culture argument applies the current thread culture's casing rules
			// to the returned text.
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU, config).ToString().ToUpper();
		}

		/// <summary>
		/// The string overload of the same lookup matches DruhDokladuXml except for the config
		/// type. Every later pair in the class follows this pattern, with both members using the
		/// same module and service identifier.
		/// </summary>
		[ComVisible(true)]
		public string DruhDokladuStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU, config).ToString().ToUpper();
		}

		/// <summary>
		/// Variant of the DruhDokladu lookup that targets the separate CISELNIK_DRUHDOKLADU_EU
		/// service, still in the KRZP module.
		/// </summary>
		[ComVisible(true)]
		public string DruhDokladuCountryXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string DruhDokladuCountryStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string StatXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_STAT, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string StatStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_STAT, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string PohlaviXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_POHLAVI, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string PohlaviStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_POHLAVI, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string ZdravotniPojistovnaXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZP, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string ZdravotniPojistovnaStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZP, config).ToString().ToUpper();
		}

		/// <summary>
		/// From here through TypRozhodnutiStr the calls pass ModulesEnum.KRPZS instead of KRZP;
		/// these four pairs are the only ones in the class that do.
		/// </summary>
		[ComVisible(true)]
		public string DruhPeceXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_DRUH_PECE, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string DruhPeceStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_DRUH_PECE, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string KategoriePristrojoveTechnikyXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_KATEGORIE_PT, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string KategoriePristrojoveTechnikyStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_KATEGORIE_PT, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string SpravniOrganXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_SPRAVNI_ORGAN, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string SpravniOrganStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_SPRAVNI_ORGAN, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string TypRozhodnutiXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_TYP_ROZHODNUTI, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string TypRozhodnutiStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_TYP_ROZHODNUTI, config).ToString().ToUpper();
		}

		/// <summary>
		/// Back to ModulesEnum.KRZP for this pair and every pair that follows.
		/// </summary>
		[ComVisible(true)]
		public string CertifikovanyKurzXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_CERTIFIKOVANY_KURZ, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string CertifikovanyKurzStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_CERTIFIKOVANY_KURZ, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string KomoryXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_KOMORY, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string KomoryStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_KOMORY, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string OborXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_OBOR, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string OborStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_OBOR, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string SpecializaceXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_SPECIALIZACE, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string SpecializaceStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_SPECIALIZACE, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string TypVykonuPovolaniXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_TYP_VYKONU_POVOLANI, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string TypVykonuPovolaniStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_TYP_VYKONU_POVOLANI, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string ZakladniKmenXml(IStream config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZAKLADNI_KMEN, config).ToString().ToUpper();
		}

		[ComVisible(true)]
		public string ZakladniKmenStr(string config)
		{
			return ServiceManager.StartServiceAsync(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZAKLADNI_KMEN, config).ToString().ToUpper();
		}

		/// <summary>
		/// Hidden from COM clients; the private setter means only this class can change it.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; private set; }

		/// <summary>
		/// Empty body: the instance holds no resources to release. Calling Dispose once or many
		/// times has no effect and leaves the object usable.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
