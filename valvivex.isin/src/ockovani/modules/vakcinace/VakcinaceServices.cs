/*
 * Calls the vaccination web API under api/v2/vakcinace using a user XML and a request data XML.
 * Each operation method reads its parameters from xmlData, builds a service path, installs a fresh
 * response wrapper in Vysledek and hands off to Send. Send performs the HTTP call, records the
 * code, raw body and last exception, and parses the body only on success. ToString and ToIStream
 * then render Vysledek as XML, or the stored Exception when no wrapper exists, so an operation
 * method has to run before output is read.
 */
#region Using

using System;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;

using valvivex.Tools;

using Newtonsoft.Json.Linq;

// Vlastní rozhrani pro tuto knihovnu
using valvivex.isin.ocko;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
#endregion

namespace valvivex.isin.ockovani.modules.vakcinace
{
	[System.Runtime.InteropServices.ComVisible(false)] // Tuto tridu nevystavujeme
	internal class VakcinaceServices : IOckoServices
    {
        #region Fields

        /// <summary>
        /// Enabled by default through the value "1"; it is passed to the log calls in this class so
        /// tracing can be switched for this type alone.
        /// </summary>
        internal static BooleanSwitch ssIntf = new BooleanSwitch(
        typeof(VakcinaceServices).Name.ToLowerInvariant(),
        $"Protokoluje rozhraní {typeof(VakcinaceServices)}", "1");

        #endregion

        #region Constructors

		/// <summary>
		/// String and COM stream inputs are both wrapped into Xml and passed to the Xml
		/// constructor, the one that stores state.
		/// </summary>
		public VakcinaceServices(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
		{
		}

		public VakcinaceServices(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData))
		{
		}

		public VakcinaceServices(Xml xmlUser, Xml xmlData)
		{
            logger.Logger.Method(ssIntf);
			this.xmlUser = xmlUser;
			this.xmlData = xmlData;
		}
		#endregion
		public bool Disposing { get; private set; } = false;

        #region Methods

        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            // Drops the XML references so a disposed instance no longer holds the request data;
            // the Disposing check makes repeated calls no-ops.
            xmlUser = null;
            xmlData = null;
            xmlOutput = null;
            logger.Logger.Result(ssIntf);
        }

        public string ToString()
		{
			try
			{
				// A wrapper exists once an operation method has run, and its own SaveToXml decides
				// how success or failure is rendered.
				if (Vysledek != null)
				{
					// Vracíme vždy celý validní výstup i v případě chyby
					return this.Vysledek.SaveToXml("result")?.ToString();
				}
				else
				{
					using (var writer = new ExceptionWriter(Exception))
					{
						return writer.ToXmlAsString();
					}
				}
			}
			catch (Exception e)
			{
				logger.Logger.Exception(e, false);
				using (var writer = new ExceptionWriter(e))
				{
					return writer.ToXmlAsString();
				}
			}
		}

        /// <summary>
        /// Returns zero unless ExceptionWriter.ToErrorCode yields a code for the stored Exception;
        /// if writing fails, that failure is written to the stream instead and its code returned.
        /// </summary>
        public int ToIStream(IStream xmlOutput)
        {
			int result = 0;
			try
			{
				StreamConventor.StringToIStream(xmlOutput, ToString());
				result = ExceptionWriter.ToErrorCode(Exception) ?? result;
			}
			catch(Exception e)
			{
                logger.Logger.Exception(e, false);
                using (var writer = new ExceptionWriter(e))
				{
					// Vracíme vždy celý validní výstup i v případě chyby
					writer.ToXml().ToIStream(xmlOutput);
					return writer.ErrorCode;
				}
			}
			return result;
		}
		#endregion

		internal int VytvoritNeboZmenitDavku()
		{
			logger.Logger.Method(ssIntf);

			string services = "VytvoritNeboZmenitDavku";

			Vysledek = new VakcinaceDavkaW();
			return Send(services, RequestMethod.POST, ResponseType.JSON);
		}

		internal int NacistDavkyPacienta()
		{
			logger.Logger.Method(ssIntf);

			string services = "NacistDavkyPacienta";
			using (var xml = new ReaderXml(xmlData))
			{
				// For an id of 42 the path becomes NacistDavkyPacienta/42 before
				// UrlHelper.AddQuery attaches the pcz value.
				services += "/" + xml.XmlValue("id", "");
                services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			Vysledek = new VakcinaceDavkaList();
			return Send(services, RequestMethod.GET, ResponseType.JSON);
		}

		internal int NacistDavku()
		{
			logger.Logger.Method(ssIntf);

			string services = "NacistDavku";

			using (var xml = new ReaderXml(xmlData))
			{
				services += "/" + xml.XmlValue("id", "");
				services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			Vysledek = new VakcinaceDavkaW();
			return Send(services, RequestMethod.GET, ResponseType.JSON);
		}

		internal int SmazatDavku()
		{
			logger.Logger.Method(ssIntf);

			string services = "SmazatDavku";

			using (var xml = new ReaderXml(xmlData))
			{
				services += "/" + xml.XmlValue("id", "");
				services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			Vysledek = new VakcinaceDeleteW();
			return Send(services, RequestMethod.DELETE, ResponseType.JSON);
		}

		internal int StavDavky()
		{
			logger.Logger.Method(ssIntf);

			string services = "StavDavky";
			string id = null;

			using (var xml = new ReaderXml(xmlData))
			{
				id = xml.XmlValue("id", "");
				services += "/" + id;
				services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			// The id is handed to the wrapper so its output can name the dose when the response
			// yields no patient.
			Vysledek = new VakcinaceStavDavkyW() {ID = id};
			return Send(services, RequestMethod.GET, ResponseType.JSON);
		}

		internal int OckovaciPrukaz()
		{
			logger.Logger.Method(ssIntf);

			string services = "OckovaciPrukaz";

			string cisloPacienta = null;
			using (var xml = new ReaderXml(xmlData))
			{
				cisloPacienta = xml.XmlValue("cisloPacienta", "");
				// Here the patient number travels as a query parameter rather than a path segment,
				// and it is kept as the wrapper ID.
				services = UrlHelper.AddQuery(services, "cisloPacienta", cisloPacienta);
				services = UrlHelper.AddQuery(services, "pin", xml.XmlValue("pin", ""));
				services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			Vysledek = new VakcinaceOckovaciPrukazW() {ID = cisloPacienta};
			return Send(services, RequestMethod.GET, ResponseType.JSON);
		}

		internal int ChybyOdeslani()
		{
			logger.Logger.Method(ssIntf);

			string services = "ChybyOdeslani";

			using (var xml = new ReaderXml(xmlData))
			{
				services += "/" + xml.XmlValue("ico", "");
				services = UrlHelper.AddQuery(services, "pcz", xml.XmlValue("pcz", ""));
			}

			Vysledek = new VakcinaceChybyOdeslaniW();
			return Send(services, RequestMethod.GET, ResponseType.JSON);
		}
		/// <summary>
		/// Requires Vysledek to be set beforehand; each operation method assigns a new wrapper just
		/// before calling this.
		/// </summary>
		public int Send(string services, RequestMethod reqMethod = RequestMethod.GET, ResponseType reqType = ResponseType.JSON)
		{
			logger.Logger.Method(ssIntf);

			int result = 0;
			string webResult = null;
			// GET requests go out without a body, while POST and DELETE send the whole xmlData
			// document as the body.
			try
			{
				// Podle RequestMethod se rozhodne jakou metodu budeme používat na webu
				result = SendToServices.SendToService("api/v2/vakcinace", services, reqMethod, reqType, xmlUser.ToString(),
					(RequestMethod.GET == reqMethod) ? null : xmlData.ToString(),
					out webResult, (JObject)null, true);

				// Získání z odpovedi vysledku
				Vysledek.Result.HttpResultCode = result;
				Vysledek.Result.HttpResult = webResult;
				Exception = SendToServices.LastException;

				// A non-zero result leaves the wrapper unparsed, holding only the code and raw
				// body for SaveToXml to report.
				if (result == 0 && Vysledek != null)
				{
					Vysledek.LoadFromString(webResult);
				}

			}
			catch (Exception e)
			{
                // Exceptions are stored, not rethrown, so callers see them through ToString and
                // ToIStream.
                Exception = e;
                logger.Logger.Exception(e, false);
            }
            logger.Logger.Result(ssIntf, 
				new logger.LoggerParams("webResult", webResult), new logger.LoggerParams("result", result));
			return result;
		}


		public Xml xmlUser { get; private set; }

		public Xml xmlData { get; private set; }

		public Xml xmlOutput { get; private set; }

		public IOckoDataWrapper Vysledek { get; private set; }


        public Exception Exception { get; private set; }



	} // class VakcinaceServices
}
