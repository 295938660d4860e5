/*
 * Runs the SARI report operations against one fixed API endpoint. Each operation method builds a
 * request wrapper from the data XML and a result wrapper preloaded with any load error. It then
 * returns 600 at once if the data did not load, or calls Send. Send serializes the request,
 * appends its URL parameters to the service path, calls SendToServices and loads the response into
 * the result wrapper. ToString and ToIStream then turn the result, or the stored exception, into
 * output XML from the state the last operation left.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.logger;
using valvivex.isin.ocko;
using valvivex.isin.Tools.XmlAdaptor;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using Formatting = Newtonsoft.Json.Formatting;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace valvivex.isin.ockovani.modules.hlaseni
{
	[ComVisible(false)]
	[Guid("21FDEF59-1C30-44DB-99C1-1A4A2468E50E")]
	internal class SariServices : IOckoServices, IDisposable
	{
		/// <summary>
		/// Logging switch named after the lowercased class name, enabled by default through the "1"
		/// value.
		/// </summary>
		internal static BooleanSwitch ssIntf = 
			new BooleanSwitch(typeof(SariServices).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(SariServices)}", "1");

		/// <summary>
		/// Returned instead of a service code when the data XML could not be loaded, and kept as
		/// the result wrapper's code until Send replaces it.
		/// </summary>
		private const int	errorLoadXml = 600;

		/// <inheritdoc />
		public bool Disposing { get; private set; }

		public Xml			xmlUser { get; private set; }
		public Xml			xmlData { get; private set; }
		public Exception	Exception { get; private set; }
		
		public IOckoDataWrapper Vysledek { get; private set; }
		public IOckoRequest     Request { get; private set; }

		/// <summary>
		/// These overloads always produce a non-null Xml, so only the Xml overload can leave
		/// xmlData unset.
		/// </summary>
		public SariServices(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData)) {}
		public SariServices(string xmlUser, string xmlData)   : this(new Xml(xmlUser), new Xml(xmlData)) {}

		public SariServices(Xml xmlUser, Xml xmlData)
		{
			Logger.Method(ssIntf);
			this.xmlUser = xmlUser;
			// A null data document leaves xmlData unset; the report wrappers then treat the input
			// as loaded with no data, the listing wrapper as not loaded.
			if (xmlData != null) this.xmlData = xmlData;
		}

		#region IDisposable Support
		/// <inheritdoc />
		public void Dispose()
		{
			if (Disposing) return;
			Disposing = true;
			Exception = null;
			xmlUser = null;
			xmlData = null;
			Logger.Result(ssIntf);
		}

		#endregion

		#region Metody a funkce

		/// <inheritdoc />
		public int Send(string services, RequestMethod reqMethod, ResponseType reqType)
		{
			// Needs Request and Vysledek already assigned by an operation method. The code and raw
			// text are stored before LoadFromString because the result wrapper later chooses its
			// output by that code.
			Logger.Method(ssIntf);

			int	result     = 0;
			string webResult = null;

			try
			{
				JObject reqData = Request.SaveToJson();
				// For example, ZmenitVstupniHlaseni with report number 123 gives "vstupni/123";
				// the listing appends either "/" plus the episode number or a query string.
				services       += Request.UrlParams;
				result =
					SendToServices.SendToService("api/v2/HlaseniInfekcnihoOnemocneniLuzkovaPece", services, reqMethod, reqType, xmlUser.ToString(), null, out webResult, reqMethod == RequestMethod.GET ? null : reqData, true);
				Vysledek.Result.HttpResultCode = result;
				Vysledek.Result.HttpResult = webResult;
				// The exception recorded by SendToServices is kept even when a code came back, so
				// ToString can still show the result for codes above 399.
				Exception = SendToServices.LastException;
				Vysledek?.LoadFromString(webResult);
			}
			catch (Exception e) when (ComMainStarter.ShowErrorRequested)
			{
				// With error display requested, the exception is only stored and the code obtained
				// so far is returned; that is 0 if the call itself threw.
				Exception = e;
				Logger.Exception(e, false);
			}
			catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
			{
				Exception = e;
				Logger.Exception(e, false);
				throw;
			}
			Logger.Result(ssIntf, new LoggerParams("webResult", webResult), new LoggerParams("result", result));
			return result;
		}

		/// <inheritdoc />
		public new string ToString()
		{
			// Because it is declared with new, this hides object.ToString, so a call through a
			// reference typed as object runs the base method.
			try
			{
				// && binds before ||. The result XML is produced when no exception was stored, or
				// when the recorded code is above 399. A stored exception with code 200 writes the
				// exception XML, and no exception with no result wrapper gives null.
				if (Exception == null || Vysledek != null && (Vysledek.Result?.HttpResultCode ?? -1) > 399)
					return Vysledek?.SaveToXml("result")?.ToString();
				using (ExceptionWriter ex = new ExceptionWriter(Exception)) return ex.ToXml().ToString();
			}
			catch (Exception e)
			{
				Logger.Exception(e, false);
				using (ExceptionWriter ex = new ExceptionWriter(e)) return ex.ToXml().ToString();
			}
		}

		/// <inheritdoc />
		public int ToIStream(IStream xmlOutput)
		{
			try
			{
				// Makes the same choice as ToString; the result branch returns 0 and the exception
				// branch returns the ExceptionWriter's error code.
				if (Exception == null || Vysledek != null && (Vysledek.Result?.HttpResultCode ?? -1) > 399)
				{
					Vysledek?.SaveToXml("result")?.ToIStream(xmlOutput);
					return 0;
				}
				using (ExceptionWriter ex = new ExceptionWriter(Exception))
				{
					ex.ToXml().ToIStream(xmlOutput);
					return ex.ErrorCode;
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e, false);
				using (ExceptionWriter ex = new ExceptionWriter(e))
				{
					ex.ToXml().ToIStream(xmlOutput);
					return ex.ErrorCode;
				}
			}
		}

		#endregion

		#region Hlášení Akutního respiračního virového onemocnění
		#region VstupniHlaseni

		internal int VytvoritVstupniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "vstupni";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			// Each operation rebuilds Request and Vysledek, so the output reflects only the last
			// call made on this instance.
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.POST, ResponseType.JSON);
		}

		internal int ZmenitVstupniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			// The trailing slash lets Send append the report number from UrlParams; creating uses
			// the bare path.
			string service = "vstupni/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.PUT, ResponseType.JSON);
		}

		internal int SmazatVstupniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "vstupni/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.DELETE, ResponseType.JSON);
		}

		#endregion VstupniHlaseni
		#region PrubezneHlaseni

		internal int VytvoritPrubezneHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "prubezne";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.POST, ResponseType.JSON);
		}

		internal int ZmenitPrubezneHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "prubezne/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.PUT, ResponseType.JSON);
		}

		internal int SmazatPrubezneHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "prubezne/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.DELETE, ResponseType.JSON);
		}

		#endregion PrubezneHlaseni
		#region UkonceniHlaseni

		internal int VytvoritUkonceniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "ukonceni";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.POST, ResponseType.JSON);
		}

		internal int ZmenitUkonceniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "ukonceni/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.PUT, ResponseType.JSON);
		}

		internal int SmazatUkonceniHlaseni()
		{
			Logger.Method(ssIntf);
			Request		= new HlaseniSariRequestW(xmlData);
			string service = "ukonceni/";
			Vysledek	= new HlaseniSariResultW(errorLoadXml, Request.LastException);
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.DELETE, ResponseType.JSON);
		}

		internal int AktualniVypis()
		{
			Logger.Method(ssIntf);
			Request = new VypisRequestW(xmlData);
			string service = $"vypis/aktualni";
			Vysledek = new VypisResultW(errorLoadXml, Request.LastException);
			// Unlike the report wrappers, the listing wrapper counts missing data XML as not
			// loaded, so this returns 600 without calling the service.
			return !Request.HlaseniLoaded ? errorLoadXml : Send(service, RequestMethod.GET, ResponseType.JSON);
		}

		#endregion UkonceniHlaseni
		#endregion
	}
}
