using System;
using valvivex.bradelix.Modules;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.Ciselniky
{
	/// <summary>
	/// Code lists of the worker and provider registries, the synchronous twin of CiselnikyAsync
	/// (same module and service for each list); the answer is written to the response.
	/// </summary>
	[Guid("56CB9BCB-1C82-49D4-A652-33431132DF5B")]
	[ComVisible(true)]
	public class Ciselniky_Services : IDisposable
	{
		[ComVisible(false)]
		public bool Disposing { get; private set; } = false;

		[ComVisible(true)]
		public CiselnikyAsync Async { get; set; } = new CiselnikyAsync();

		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Async?.Dispose();
		}

		[ComVisible(true)]
		public int DruhDokladuXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU, config, null, response);
		}

		[ComVisible(true)]
		public int DruhDokladuStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU, config, null, out response);
		}

		[ComVisible(true)]
		public int DruhDokladuCountryXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, null, response);
		}

		[ComVisible(true)]
		public int DruhDokladuCountryStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_DRUHDOKLADU_EU, config, null, out response);
		}

		[ComVisible(true)]
		public int StatXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_STAT, config, null, response);
		}

		[ComVisible(true)]
		public int StatStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_STAT, config, null, out response);
		}

		[ComVisible(true)]
		public int PohlaviXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_POHLAVI, config, null, response);
		}

		[ComVisible(true)]
		public int PohlaviStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_POHLAVI, config, null, out response);
		}

		[ComVisible(true)]
		public int ZdravotniPojistovnaXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZP, config, null, response);
		}

		[ComVisible(true)]
		public int ZdravotniPojistovnaStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZP, config, null, out response);
		}

		[ComVisible(true)]
		public int DruhPeceXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_DRUH_PECE, config, null, response);
		}

		[ComVisible(true)]
		public int DruhPeceStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_DRUH_PECE, config, null, out response);
		}

		[ComVisible(true)]
		public int KategoriePristrojoveTechnikyXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_KATEGORIE_PT, config, null, response);
		}

		[ComVisible(true)]
		public int KategoriePristrojoveTechnikyStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_KATEGORIE_PT, config, null, out response);
		}

		[ComVisible(true)]
		public int SpravniOrganXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_SPRAVNI_ORGAN, config, null, response);
		}

		[ComVisible(true)]
		public int SpravniOrganStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_SPRAVNI_ORGAN, config, null, out response);
		}

		[ComVisible(true)]
		public int TypRozhodnutiXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_TYP_ROZHODNUTI, config, null, response);
		}

		[ComVisible(true)]
		public int TypRozhodnutiStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRPZS, ServicesEnum.CISELNIK_TYP_ROZHODNUTI, config, null, out response);
		}

		[ComVisible(true)]
		public int CertifikovanyKurzXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_CERTIFIKOVANY_KURZ, config, null, response);
		}

		[ComVisible(true)]
		public int CertifikovanyKurzStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_CERTIFIKOVANY_KURZ, config, null, out response);
		}

		[ComVisible(true)]
		public int KomoryXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_KOMORY, config, null, response);
		}

		[ComVisible(true)]
		public int KomoryStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_KOMORY, config, null, out response);
		}

		[ComVisible(true)]
		public int OborXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_OBOR, config, null, response);
		}

		[ComVisible(true)]
		public int OborStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_OBOR, config, null, out response);
		}

		[ComVisible(true)]
		public int SpecializaceXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_SPECIALIZACE, config, null, response);
		}

		[ComVisible(true)]
		public int SpecializaceStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_SPECIALIZACE, config, null, out response);
		}

		[ComVisible(true)]
		public int TypVykonuPovolaniXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_TYP_VYKONU_POVOLANI, config, null, response);
		}

		[ComVisible(true)]
		public int TypVykonuPovolaniStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_TYP_VYKONU_POVOLANI, config, null, out response);
		}

		[ComVisible(true)]
		public int ZakladniKmenXml(IStream config, IStream response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZAKLADNI_KMEN, config, null, response);
		}

		[ComVisible(true)]
		public int ZakladniKmenStr(string config, out string response)
		{
			return ServiceManager.StartService(ModulesEnum.KRZP, ServicesEnum.CISELNIK_ZAKLADNI_KMEN, config, null, out response);
		}
	}
}
