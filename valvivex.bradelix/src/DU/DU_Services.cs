/*
 * Exposes the DU operations to COM callers as synchronous methods. Each method passes the DU
 * module and a fixed service code to ServiceManager.StartService and returns its int result
 * unchanged. Every operation has two shapes. The Xml variant takes config, request and response as
 * COM IStream objects, and the Str variant takes strings and hands the response back through an
 * out parameter. The Async property holds a companion object that routes the same operations
 * through StartServiceAsync, and Dispose disposes it once.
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
	/// The fixed Guid is the class identity COM clients bind to, so changing it breaks existing
	/// registrations.
	/// </summary>
	[ComVisible(true)]
	[Guid("F2B4C7D1-3E5A-4B8C-9D2E-6F1A7B3C8D4E")]
	public class DU_Services : IDisposable
	{
		/// <summary>
		/// Hidden from COM. It is set by the first Dispose call and never reset, so it acts as the
		/// already-disposed flag.
		/// </summary>
		[ComVisible(false)]
		public bool Disposing { get; protected set; } = false;

		public void Dispose()
		{
			// A repeated call returns here, so Async.Dispose runs at most once per instance.
			if (Disposing) return;
			// The flag is set before Async is disposed, so even if Async.Dispose throws, a later
			// call will not try again.
			Disposing = true;
			// Disposes whichever DU_ServicesAsync instance Async holds at this moment, including
			// one assigned through the public setter.
			Async.Dispose();
		}

		[ComVisible(true)]
		public int ZasilkaUlozitXml(

			  IS config

			, IS pozadavek

			, IS response

		)
		{
			// The caller supplies all three streams. ZasilkaUlozitStr uses the same
			// DU_ZASILKA_ULOZIT_ZASILKU code, so the two variants differ only in how data is
			// passed.
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ULOZIT_ZASILKU, config, pozadavek, response);
		}




		[ComVisible(true)]
		public int ZasilkaUlozitStr(

			  string config
			, string pozadavek

			, out string response
		)
		{
			// Passing string arguments and an out string selects the string overload of
			// StartService, which fills response.
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ULOZIT_ZASILKU, config, pozadavek, out response);
		}



		[ComVisible(true)]
		public int ZasilkaStahnoutXml(

			  IS config

			, IS pozadavek

			, IS response

		)
		{
			// Stahnout maps to DU_ZASILKA_DEJ_ZASILKU, not to a code named after Stahnout.
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_DEJ_ZASILKU, config, pozadavek, response);
		}

		[ComVisible(true)]
		public int ZasilkaStahnoutStr(

			  string config
			, string pozadavek

			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_DEJ_ZASILKU, config, pozadavek, out response);
		}



		[ComVisible(true)]
		public int ZasilkaVyhledatXml(
			  IS config
			, IS pozadavek
			, IS response

		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_VYHLEDAT_ZASILKU, config, pozadavek, response);
		}

		[ComVisible(true)]
		public int ZasilkaVyhledatStr(

			  string config
			, string pozadavek
			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_VYHLEDAT_ZASILKU, config, pozadavek, out response);
		}


		[ComVisible(true)]
		public int ZasilkaZneplatnitXml(

			  IS config

			, IS pozadavek

			, IS response

		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZNEPLATNIT_ZASILKU, config, pozadavek, response);
		}

		[ComVisible(true)]
		public int ZasilkaZneplatnitStr(

			  string config
			, string pozadavek

			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZNEPLATNIT_ZASILKU, config, pozadavek, out response);
		}


		[ComVisible(true)]
		public int ZasilkaZmenitXml(

			  IS config

			, IS pozadavek

			, IS response

		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZMENIT_ZASILKU, config, pozadavek, response);
		}

		[ComVisible(true)]
		public int ZasilkaZmenitStr(

			  string config
			, string pozadavek

			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_ZMENIT_ZASILKU, config, pozadavek, out response);
		}


		[ComVisible(true)]
		public int ZasilkaPotvrditXml(

			  IS config

			, IS pozadavek

			, IS response

		)
		{
			// The same code is the AssignedService of Service_PotvrdZasilku.
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_POTVRD_ZASILKU, config, pozadavek, response);
		}

		[ComVisible(true)]
		public int ZasilkaPotvrditStr(

			  string config
			, string pozadavek

			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_ZASILKA_POTVRD_ZASILKU, config, pozadavek, out response);
		}


		[ComVisible(true)]
		public int HealthCheckXml(

			  IS config

			, IS response

		)
		{
			// A health check has no request body, so null fills the request position in both the
			// Xml and Str variants.
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_HEALTH_CHECK, config, null, response);
		}


		[ComVisible(true)]
		public int HealthCheckStr(

			  string config

			, out string response
		)
		{
			return m.StartService(ModulesEnum.DU, ServicesEnum.DU_HEALTH_CHECK, config, null, out response);
		}


		/// <summary>
		/// A new instance is created with each DU_Services object. It is exposed to COM with a
		/// public setter, and Dispose disposes whatever it holds at that time.
		/// </summary>
		[ComVisible(true)]
		public DU_ServicesAsync Async { get; set; } = new DU_ServicesAsync();
	}
}
