/*
 * Mirrors the DU operations of DU_Services for COM callers, but sends each through
 * ServiceManager.StartServiceAsync. Instead of an int status, each method returns the string form
 * of that call's result. None of the methods takes a response stream or an out parameter, so the
 * returned string is all the caller receives. Each operation again has an IStream-based Xml
 * variant and a string-based Str variant, with the same service codes as the synchronous class.
 * DU_Services creates an instance in its Async property and disposes it from its own Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.Modules;
using m = valvivex.bradelix.Modules.ServiceManager;
using IS = System.Runtime.InteropServices.ComTypes.IStream;

namespace valvivex.bradelix.DU
{
	/// <summary>
	/// This Guid differs from DU_Services, so COM treats the two classes as separate registrations.
	/// </summary>
	[ComVisible(true)]
	[Guid("A1C3E5F7-2B4D-6F8A-0C1E-3A5B7C9D2E4F")]
	public class DU_ServicesAsync : IDisposable
	{
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		public void Dispose()
		{
			if (Disposing) return;
		}


		/// <summary>
		/// Unlike the synchronous ZasilkaUlozitXml, only config and the request reach
		/// StartServiceAsync.
		/// </summary>
		[ComVisible(true)]
		public string ZasilkaUlozitXml(
		  IS config
		, IS pozadavek

		)
		{
			// ToString() turns the StartServiceAsync result into the string COM receives, and what
			// it contains depends on that result type's ToString.
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ULOZIT_ZASILKU, config, pozadavek).ToString();
		}


		[ComVisible(true)]
		public string ZasilkaUlozitStr(
		  string config
		, string pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ULOZIT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaStahnoutXml(
		  IS config
		, IS pozadavek
		)
		{
			// As in DU_Services, Stahnout maps to DU_ZASILKA_DEJ_ZASILKU.
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_DEJ_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaStahnoutStr(
		  string config
		, string pozadavek

		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_DEJ_ZASILKU, config, pozadavek).ToString();
		}


		[ComVisible(true)]
		public string ZasilkaVyhledatXml(
		  IS config
		, IS pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_VYHLEDAT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaVyhledatStr(
		  string config
		, string pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_VYHLEDAT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaZneplatnitXml(
		  IS config
		, IS pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZNEPLATNIT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaZneplatnitStr(
		  string config
		, string pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZNEPLATNIT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaZmenitXml(
		  IS config
		, IS pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZMENIT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaZmenitStr(
		  string config
		, string pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZMENIT_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaPotvrditXml(
		  IS config
		, IS pozadavek
		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_POTVRD_ZASILKU, config, pozadavek).ToString();
		}

		[ComVisible(true)]
		public string ZasilkaPotvrditStr(
		  string config
		, string pozadavek

		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_POTVRD_ZASILKU, config, pozadavek).ToString();
		}


		[ComVisible(true)]
		public string HealthCheckXml(
		  IS config

		)
		{
			// Health checks pass null as the request in both variants here too.
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_HEALTH_CHECK, config, null).ToString();
		}

		[ComVisible(true)]
		public string HealthCheckStr(
		  string config

		)
		{
			return m.StartServiceAsync(ModulesEnum.DU, ServicesEnum.DU_HEALTH_CHECK, config, null).ToString();
		}
	}
}
