namespace valvivex.isin.Modules.NRPZS
{
	using System;
	using System.Runtime.InteropServices;
	using System.Xml;
	using valvivex.isin.logger;
	using valvivex.isin.NRPZS;
	using valvivex.Tools;
	using Newtonsoft.Json.Linq;

	/// <inheritdoc cref="IDisposable"/>
	/// <summary>
	/// COM rozhraní pro komunikacích s držiteli registru NRPZS.
	/// Modul Status
	/// </summary>
	[ComVisible(true)]
	[Guid("226F2120-2690-4E04-A771-BCAAB1C99304")]
	public class ComNRPZS : IDisposable
	{
		#region Static & Application protocol
		[ComVisible(false)]
		public bool Disposing { get; private set; }

		[ComVisible(true)]
		public ComObsazenostLuzek ObsazenostLuzek { get; private set; } = new ComObsazenostLuzek();

		[ComVisible(false)]
		public void Dispose()
		{
			if (Disposing)
				return;

			this.Disposing = true;

			ObsazenostLuzek.Dispose();
			ObsazenostLuzek = null;
		}
		#endregion


		/// <inheritdoc/>
		[ComVisible(true)]
		public int HealthXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
		{
			// Reads the user XML from the COM stream, delegates to HealthStr and writes the answer
			// back even when the call returned an error code.
			var sXmlOutput = string.Empty;
			var lRet = this.HealthStr(StreamConventor.ToString(xmlUser), out sXmlOutput);
			StreamConventor.StringToIStream(xmlOutput, sXmlOutput);
			
			return lRet;
		}

		/// <inheritdoc/>
		[ComVisible(true)]
		public int HealthStr(string xmlUser, out string xmlOutput)
		{
			Logger.MethodAndTrace(new logger.LoggerParams[] { new logger.LoggerParams(nameof(xmlUser), xmlUser) });
			// Health check is a GET to Status/Probe with no body.
			var lRet = SendTo("Status", "Probe", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
			Logger.ResultAndTrace(new LoggerParams[] { new logger.LoggerParams("return", lRet) });

			return lRet;
		}


		/// <inheritdoc/>
		/// <summary>
		/// Společná funkce "Send" pro komunikaci s validačním serverem NRPZS.
		/// </summary>
		/// <param name="apiRoot">
		/// Definuje část URL po doménu, která volání uvede k cílové skupině služeb.
		/// Např. Registers, Analyze, Status, MockTest.
		/// </param>
		/// <param name="serviceName">
		/// Name of the Service API endpoint.
		/// Définuje cílove API pro akci zeména u verzí služby.
		/// </param>
		/// <param name="requestMethod">Http request method.</param>
		/// <param name="contentType">Definuje hodnot Http parametru Content-Type.</param>
		/// <param name="xmlUser">XML parametry uživatele.</param>
		/// <param name="xmlData">XML data služby.</param>
		/// <param name="xmlOutput">XML odpověď služby.</param>
		/// <param name="jsonData">
		/// JSON data služby. Jsou-li předána, jsou upřednostněna před daty získanými z parametru xmlData.
		/// </param>
		/// <returns></returns>
		[ComVisible(false)]
		internal static int SendTo(string apiRoot, string serviceName,
			RequestMethod requestMethod, string contentType,
			string xmlUser, string xmlData, out string xmlOutput, JObject jsonData = null)
		{
			var lRet = 0;
			xmlOutput = string.Empty;
			JObject jsonBody = null;
			XmlDocument xml = null;

			try
			{
				// Připrava dat
				if (!string.IsNullOrEmpty(xmlData))
				{
					var xd = new XmlDocument();
					xd.LoadXml(xmlData);

					// Pakliže jsou předána data v JSON formě, budou data brána z nich, jinak se poskládají data z XML.
					jsonBody = jsonData != null ? jsonData : JsonTool.XmlToJson(xmlData, true);
				}
				else
				{
					// Without XML data the request carries only the supplied JSON, or no body when
					// both are absent.
					if (jsonData != null)
						jsonBody = jsonData;
				}

				// Načtení parametrů
				xml = new XmlDocument();
				xml.LoadXml(xmlUser);

				var ais_type = ComMainStarter.Core.AisType;
				using (var sender = new Senders())
				{
					using (var serverSettings = new valvivex.isin.NRPZS.NRPZSServerSettings(xml))
					{
						using (var requestSettings = new RequestSettings(xml))
						{
							serverSettings.AisType = ais_type;
							requestSettings.ApiRoot = apiRoot;
							requestSettings.ApiMethod = serviceName;
							// The body is sent as an object while the response is expected as an
							// array.
							requestSettings.DataIsJArray = false;
							requestSettings.ResponseIsArray = true;
							requestSettings.ContentType = contentType;
							requestSettings.RequestMethod = requestMethod;
							if (jsonBody != null)
								requestSettings.Json = jsonBody;

							sender.Send(serverSettings, requestSettings, out ResponseJson responseJson);
							if (responseJson != null)
								xmlOutput = JsonTool.JsonToXmlDoc(responseJson.json, "result")?.OuterXml;

							// Only a non-zero error code from the request overwrites the return
							// value, which otherwise stays 0.
							if (requestSettings.ErrorCode != 0)
								lRet = requestSettings.ErrorCode;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Cancellations are logged without the extra flag; the user XML and JSON body are
				// attached for diagnosis.
				logger.Logger.Exception(e, !(e is OperationCanceledException), new LoggerParams[] { new LoggerParams(nameof(xml), xml?.OuterXml),
																					new LoggerParams("json", jsonBody?.ToString()) });
				// With ShowErrorRequested set the exception is swallowed and the method returns -1
				// with an empty or partial output.
				if (!ComMainStarter.ShowErrorRequested)
					throw;
				lRet = -1;
			}
			finally
			{
				// The finally block clears the request data on both success and failure.
				jsonBody?.RemoveAll();
				jsonBody = null;

				xml?.RemoveAll();
				xml = null;
			}

			return lRet;
		}
	}
}
