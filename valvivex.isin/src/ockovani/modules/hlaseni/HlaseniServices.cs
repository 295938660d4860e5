using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.ocko;
using valvivex.isin.logger;
using System.Diagnostics.CodeAnalysis;
using valvivex.isin.ockovani;
using Newtonsoft.Json.Linq;
using valvivex.isin.Tools.XmlHelper;
using System.Windows.Forms;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.hlaseni
{
	/// <summary>
	/// Services for infectious-disease reports. Each call method builds a new Request and Vysledek
	/// before Send, so Send must only be reached through those methods, because it dereferences
	/// both.
	/// </summary>
	[ComVisible(false)]
	internal sealed class HlaseniServices : IOckoServices
	{
		// Tady prostě nutně poslouchat. Logika je složitější než jen trivesti logovací úroveň.
		internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(HlaseniServices).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(HlaseniServices)), "1");



		/// <summary>
		/// Contains true if services are in disposing state, otherwise false.
		/// </summary>
		public bool Disposing { get; private set; }

		/// <summary>
		/// Keep a user information xml.
		/// </summary>
		public Xml xmlUser { get; private set; }

		/// <summary>
		/// Keep a input xml data.
		/// </summary>
		public Xml xmlData { get; private set; }

		/// <summary>
		/// Keep an exception of last services execute.
		/// </summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// Keep an information about odesilaný request.
		/// </summary>
		public IOckoRequest Request { get; private set; }

		/// <summary>
		/// Keep an information about result of last call.
		/// 
		/// Výsledkem (result) může být konkrétní hodnota (pacient), kolekce (pac_list), operace (ok), volba (choice).
		/// </summary>
		public IOckoDataWrapper Vysledek { get; private set; }

		/// <summary>
		/// Creates a new instance of HlaseniServices.
		/// <param name="xmlUser">An xml object with user informations.</param>
		/// <param name="xmlData">An xml object with data.</param>
		/// </summary>
		public HlaseniServices(IStream xmlUser, IStream xmlData) : this(new Xml(xmlUser), new Xml(xmlData)) { }


		/// <summary>
		/// Creates a new instance of HlaseniServices.
		/// <param name="xmlUser">An xml object with user informations.</param>
		/// <param name="xmlData">An xml object with data.</param>
		/// </summary>
		public HlaseniServices(string xmlUser, string xmlData) : this(new Xml(xmlUser), new Xml(xmlData)) { }

		/// <summary>
		/// Creates a new instance of HlaseniServices.
		/// <param name="xmlUser">An xml object with user informations.</param>
		/// <param name="xmlData">An xml object with data.</param>
		/// </summary>
		public HlaseniServices(Xml xmlUser, Xml xmlData)
		{
			// The user XML gets "removelastslash" set to "1" here, so every request from this
			// instance carries that flag in the user XML passed to SendToService.
			Logger.Method(ssIntf);
			this.xmlUser = xmlUser;
			this.xmlData = xmlData;
			this.xmlUser.CreateOrEditSingleValue("removelastslash", "1");
		}

		/// <summary>
		/// Release a services from memory.
		/// </summary>
		public void Dispose()
		{
			// Dispose runs once. A second call returns at once, so the result wrapper is never
			// disposed twice.
			if (Disposing) return;
			Disposing = true;
			Vysledek?.Dispose();
			Exception = null;
			xmlUser = null;
			xmlData = null;
			Logger.Result(ssIntf);
		}

		// OutVars
		/// <summary>
		/// Convert the last result from operation to string form. 
		/// </summary>
		public override string ToString()
		{
			try
			{
				// The result XML is written when no exception was stored, or when the HTTP code is
				// above 399 even with an exception. In that case the error body loaded into
				// Vysledek goes out instead of the exception text.
				if (Exception == null || Vysledek?.Result?.HttpResultCode > 399)
				{
					return Vysledek?.SaveToXml("result")?.OuterXml;
				}
				else
				{
					using (var exceptionWriter = new ExceptionWriter(Exception))
					{
						return exceptionWriter.ToXml()?.OuterXml;
					}
				}
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex);
				throw;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				using (var exceptionWriter = new ExceptionWriter(ex))
				{
					return exceptionWriter.ToXml()?.OuterXml;
				}
			}
		}

		/// <summary>
		/// Convert the last result from operation to XML form and save them to input IStream parameter.
		/// </summary>
		/// <param name="xmlOutput">Output Stream object.</param>
		/// <returns>Return zero if all was ok, otherwise return a nonzero value. </returns>
		public int ToIStream(IStream xmlOutput)
		{
			try
			{
				// Same choice as ToString. Zero means the result XML was written, and the
				// exception path returns the writer's ErrorCode instead.
				if (Exception == null || Vysledek?.Result?.HttpResultCode > 399)
				{
					Vysledek?.SaveToXml("result")?.ToIStream(xmlOutput);
					return 0;
				}
				else
				{
					using (var exceptionWriter = new ExceptionWriter(Exception))
					{
						exceptionWriter.ToXml().ToIStream(xmlOutput);
						return exceptionWriter.ErrorCode;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				using (var exceptionWriter = new ExceptionWriter(ex))
				{
					exceptionWriter.ToXml().ToIStream(xmlOutput);
					return exceptionWriter.ErrorCode;
				}
			}
		}


		/// <summary>
		/// Odešle dotaz na webovou službu.
		/// </summary>
		/// <param name="services">Webová služba, která zpracuje dotaz.</param>
		/// <param name="reqMethod">Použitá metoda v protokolu http.</param>
		/// <param name="reqType">Požadovaný formát odpovědi.</param>
		public int Send(string services, RequestMethod reqMethod, ResponseType reqType)
		{
			Logger.Method(ssIntf);
			var wrapperResult = 0;
			var webResult = (string)null;
			try
			{
				var request = Request.SaveToJson();
				// GET requests send no body. Other methods send the request serialized to JSON.
				// The returned code goes into Vysledek.Result before the body is parsed, so the
				// wrappers can branch on it in SaveToXml.
				wrapperResult = SendToServices.SendToService("api/v2/hlaseniInfekcnihoOnemocneni", services, reqMethod, reqType, xmlUser.ToString(), null, out webResult, reqMethod == RequestMethod.GET ? null : request, true);
				Vysledek.Result.HttpResultCode = wrapperResult;
				Vysledek.Result.HttpResult = webResult;
				// This keeps the exception from the last send, which may be null. ToString and
				// ToIStream check it to pick between result XML and error XML.
				Exception = SendToServices.LastException;
				Vysledek?.LoadFromString(webResult);
			}
			catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
			{
				Logger.Exception(ex);
				throw;
			}
			catch (Exception ex)
			{
				Exception = ex;
				Logger.Exception(ex);
			}
			Logger.Result(ssIntf, new LoggerParams("webResult", webResult), new LoggerParams("result", wrapperResult));
			return wrapperResult;
		}

		#region Services Calls
		/// <summary>
		/// Odešle dotaz pro vytvoření hlášení infekčního onemocnění.
		/// </summary>
		internal int VytvoritHlaseni()
		{
			Logger.Method(ssIntf);
			Request = new HlaseniRequestW(xmlData);
			// Creating a report posts to the base endpoint, so the service suffix is empty.
			var services = "";
			Vysledek = new HlaseniResultW();
			return Send(services, RequestMethod.POST, ResponseType.JSON);
		}

		/// <summary>
		/// Odešle dotaz pro změnu hlášení infekčního onemocnění.
		/// </summary>
		internal int ZmenitHlaseni()
		{
			Logger.Method(ssIntf);
			Request = new HlaseniRequestW(xmlData);
			// Change and delete target an existing report through UrlParams. When UrlParams is
			// null, the empty suffix hits the base endpoint.
			var services = Request.UrlParams ?? "";
			Vysledek = new HlaseniResultW();
			return Send(services, RequestMethod.PUT, ResponseType.JSON);
		}

		/// <summary>
		/// Odešle dotaz pro smazání hlášení infekčního onemocnění.
		/// </summary>
		internal int SmazatHlaseni()
		{
			Logger.Method(ssIntf);
			Request = new HlaseniRequestW(xmlData);
			var services = Request.UrlParams ?? "";
			Vysledek = new HlaseniResultW();
			return Send(services, RequestMethod.DELETE, ResponseType.JSON);
		}



		#endregion
	}
}
