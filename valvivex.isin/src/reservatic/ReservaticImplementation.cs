/*
 * Queries the Reservatic NIS API for a COM caller and returns each JSON reply as XML text with a
 * numeric code. ReservaticServerSettings reads the server id and API token from the user XML and
 * builds the host and URL pattern, letting a reservaticUrl app setting replace the live and
 * development hosts. Each ComReservatic Xml method reads its streams as strings, calls the
 * matching Str method and writes the result back. The Str methods build a GET path with query
 * values and pass it to SendToReservatic. SendToReservatic turns any exception into a code, while
 * SendToReservaticInternal performs the request through Senders and converts the reply.
 */
namespace valvivex.isin.reservatic
{
    using valvivex.isin.logger;
    using valvivex.Tools;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    [Guid("9E25A817-AD50-40B5-9A3F-B6C1AC1902E5")]
    public class ReservaticServerSettings : ServerSettingsCustom, IDisposable
    {
        /// <summary>
        /// Returns "" when the API key is not in use. Otherwise an apikey element is required at
        /// any depth of the user XML, and ArgumentNullException is thrown when it or the whole
        /// document is missing.
        /// </summary>
        string GetApiKey()
        {
            if (!this.UseApiKey)
            {
                return "";
            }

            if (this.XmlUser?.SelectSingleNode(".//*/apikey") == null)
            {
                throw new ArgumentNullException("Parametr pro Api-Key nesmí být prázdný.");
            }

            return this.XmlUser.SelectSingleNode(".//*/apikey").InnerText;
        }

        int serverID { get; set; }
        /// <summary>
        /// -1 = Nenalezeno
        /// -2 = DEV ReservatticServer
        /// -3 = LOCALHOST
        /// 1 = Zivy ReservatticServer
        /// 2 = DEV ReservatticServer
        /// 3 = LOCALHOST
        /// </summary>
        public override int ServerID
        {
            get
            {
                if (serverID == 0)
                {
                    // Read once and cached: unparsable text or a null XmlUser gives -1, while a
                    // stored 0 is read again on each access.
                    serverID = XmlUser == null ? -1 : (int.TryParse(XmlUser.SelectSingleNode(".//*/serverid").InnerText, out int xid) ? xid : -1);
                }

                return serverID;
            }
        }

        public string VALVIVEXServerName
        {
            get
            {
                return ComMainStarter.Core.ServerName;
            }
        }

        public string VALVIVEXServerPort
        {
            get
            {
                return ComMainStarter.Core.ServerPort;
            }
        }

        public override string TargetServerName
        {
            get
            {
                string defaultUrl;
                // IDs 3 and -3 point at the local VALVIVEX server, leaving a {0} placeholder in
                // the path. ID 1 uses the live host and every other value the development host,
                // and the reservaticUrl setting replaces both when it is present.
                switch (ServerID)
                {
                    case 3:
                    case -3:
                        return String.Format(@"https://{0}:{1}/isin/reservatic/api/nis/v3/{2}", VALVIVEXServerName, VALVIVEXServerPort, "{0}");
                    case 1:
                        defaultUrl = System.Configuration.ConfigurationManager.AppSettings["reservaticUrl"];
                        return defaultUrl ?? "https://api.reservatic.com";
                    case 2:
                    case 0:
                    case -2:
                    default:
                        defaultUrl = System.Configuration.ConfigurationManager.AppSettings["reservaticUrl"];
                        return defaultUrl ?? "https://api-dev.reservatic.com";
                }
            }
        }

        public override string Url
        {
            get
            {
                // Both branches leave a {1} placeholder for the API method: the local one inserts
                // it as the third format argument, and the other appends the fixed API version
                // path and {1} to TargetServerName.
                switch (ServerID)
                {
                    case 3:
                    case -3:
                        return String.Format(@"https://{0}:{1}/isin/reservatic/api/nis/v3/{2}", VALVIVEXServerName, VALVIVEXServerPort, "{1}");
                    default:
                        return TargetServerName + "/api/nis/v3/{1}";
                }
            }
        }

        void Inicialize()
        {
            this.Uzivatel = "valvivex.isin";
            this.Heslo = "PASSWORD_PLACEHOLDER";
            this.WaitFormDetailMessage = "Probíhá komunikace se servery Reservaticu.";
            this.WaitFormCaption = "Komunikace s Reservaticem.";
            // UseApiKey is set just before GetApiKey, so the lookup path is always taken, and user
            // XML without an apikey element makes both constructors throw.
            this.UseApiKey = true;
            this.ApiKeyHeaderName = "Api-Token";
            this.ApiKey = GetApiKey();
            this.TimeOut = 30000;
        }

        public ReservaticServerSettings(XmlDocument userXml)
        {
            this.XmlUser = userXml;
            // Unlike the string constructor, this one does not reject a null document; GetApiKey
            // then throws because the key cannot be read.
            Inicialize();
        }

        public ReservaticServerSettings(String userXml)
        {
            if (!String.IsNullOrEmpty(userXml))
            {
                this.XmlUser = new XmlDocument();
                this.XmlUser.LoadXml(userXml);
                Inicialize();
            }
            else
            {
                throw new ArgumentNullException("Parametr 'userXml' nemůže být prázdný");
            }
        }

        public void Dispose()
        {
            // The user document is emptied and dropped before the base class cleans up; a null
            // XmlUser is tolerated.
            this.XmlUser?.RemoveAll();
            this.XmlUser = null;
            base.Dispose();
        }
    }

    #region COM

    [ComVisible(true)]
    [Guid("98A88A2E-C47B-425F-B661-BB35E252489E")]
    public class ComReservatic : IDisposable
    {
        public void Dispose()
        {
        }

        public int VratCalendarsXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var ret = VratCalendarsStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratCalendarsStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            var xml = new XmlDocument();
            // xmlData is parsed before SendToReservatic's try block, so null or malformed data
            // throws to the COM caller instead of becoming a code.
            xml.LoadXml(xmlData);

            var apiPath = "calendars";
            // The service id comes from a service element under a data root; when that element is
            // missing, null still goes to AppendParam.
            var serviceId = xml.SelectSingleNode("data/service")?.InnerText;

            UrlBuilder.AppendParam(ref apiPath, "service_id", serviceId, false);

            // The data only shapes the query, so no body accompanies the GET request.
            return SendToReservatic(apiPath, RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratServicesXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratServicesStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratServicesStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("services", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratOperationsXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratOperationsStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratOperationsStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("operations", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratRezervaceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var ret = VratRezervaceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratInsuranceXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratInsuranceStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratCountriesXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratCountriesStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratVaccinesXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratVaccinesStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        /// <summary>
        /// Forwards to VratAnamnesesStr; like the other list queries, it needs no data stream.
        /// </summary>
        public int VracAnamnesesXml(IStream xmlUser, IStream xmlOutput)
        {
            var ret = VratAnamnesesStr(StreamConventor.ToString(xmlUser), out string result);
            StreamConventor.StringToIStream(xmlOutput, result);
            return ret;
        }

        public int VratAnamnesesStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("anamneses", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratVaccinesStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("vaccines", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratCountriesStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("countries", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratInsuranceStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("insurance_companies", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int VratRezervaceStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // getValue turns a missing element into "", while getNullValue returns null so the ??
            // chains below can fall back. Both evaluate their XPath relative to the root element,
            // whatever its name.
            string getValue(XmlDocument inxml, string xpath)
            {
                if (inxml?.DocumentElement.SelectSingleNode(xpath) == null)
                {
                    return "";
                }
                else
                {
                    return inxml.DocumentElement.SelectSingleNode(xpath).InnerText;
                }
            }

            string getNullValue(XmlDocument inxml, string xpath)
            {
                return inxml?.DocumentElement.SelectSingleNode(xpath)?.InnerText;
            }

            var xml = new XmlDocument();
            xml.LoadXml(xmlData);

            var apiPath = "reservations";
            // Without lastModifiedStamp, the fixed stamp on this line is sent; values present in
            // the data are passed exactly as written.
            UrlBuilder.AppendParam(ref apiPath, "last_modified_stamp", getNullValue(xml, "lastModifiedStamp") ?? "0000-01-01T00:00:00+00:00", false);
            UrlBuilder.AppendParam(ref apiPath, "service_id", getValue(xml, "service"), false);
            // date_from falls back from dateFrom to date to today's local date, and date_to from
            // dateTo to dateFrom to date to today. Data holding only <date>D</date> therefore asks
            // for D to D, and data without dates asks for today to today.
            UrlBuilder.AppendParam(ref apiPath, "date_from", getNullValue(xml, "dateFrom") ?? getNullValue(xml, "date") ?? DateTime.Now.ToString("yyyy-MM-dd"), false);
            UrlBuilder.AppendParam(ref apiPath, "date_to", getNullValue(xml, "dateTo") ?? getNullValue(xml, "dateFrom") ?? getNullValue(xml, "date") ?? DateTime.Now.ToString("yyyy-MM-dd"), false);
            UrlBuilder.AppendParam(ref apiPath, "operation_id", getValue(xml, "operation"), false);
            UrlBuilder.AppendParam(ref apiPath, "calendar_id", getValue(xml, "calendar"), false);
            // status defaults to kept when the data has none, while service, operation and
            // calendar are passed as "" when missing.
            UrlBuilder.AppendParam(ref apiPath, "status", getNullValue(xml, "status") ?? "kept", false);

            return SendToReservatic(apiPath, RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        /// <summary>
        /// xmlData je volitelný
        /// </summary>
        public int SendToReservatic(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, string xmlData, out string xmlOutput)
        {
            var trace = Logger.Method(new LoggerParams("serviceName", serviceName), new LoggerParams("contentType", contentType), new LoggerParams("requestMethod", requestMethod.ToString()), new LoggerParams("xmlData", xmlData));
            var result = -1;
            xmlOutput = "";
            try
            {
                // result starts at -1 and is replaced either by the internal code or, in the
                // catch, by the exception's code.
                result = this.SendToReservaticInternal(serviceName, requestMethod, contentType, xmlUser, out xmlOutput);
            }
            catch (Exception ex)
            {
                // Any exception, including one rethrown by SendToReservaticInternal when error
                // display is off, becomes ExceptionWriter's code. Unlike the KSRZIS sender, no
                // error XML is written, so xmlOutput stays as the internal call left it.
                using (var exWriter = new ExceptionWriter(ex))
                {
                    result = exWriter.ErrorCode;
                }
            }

            Logger.Result(trace, new LoggerParams("res", result.ToString()), new LoggerParams("xmlOutput", xmlOutput));
            return result;
        }

        public int SendToReservaticInternal(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, out string xmlOutput)
        {
            var errorCode = 0;
            xmlOutput = string.Empty;
            JObject jsonData = null;
            XmlDocument xmlSettings = null;

            try
            {
                // The same user XML feeds both the server settings, which take the API token from
                // it, and the request settings.
                xmlSettings = new XmlDocument();
                xmlSettings.LoadXml(xmlUser);

                var aisType = ComMainStarter.Core.AisType;

                using (var sender = new Senders())
                using (var userSettings = new ReservaticServerSettings(xmlSettings))
                using (var requestSettings = new RequestSettings(xmlSettings))
                {
                    userSettings.AisType = aisType;
                    // Bypass is set to false here, so the server certificate is validated.
                    userSettings.serverCertPolicy.BypassCertificateValidation = false;
                    requestSettings.ApiRoot = "";
                    requestSettings.ApiMethod = serviceName;
                    requestSettings.DataIsJArray = false;
                    // The request mirrors the KSRZIS one: an empty API root, the path with its
                    // query as ApiMethod, and ResponseIsArray set.
                    requestSettings.ResponseIsArray = true;
                    requestSettings.ContentType = contentType;
                    requestSettings.RequestMethod = requestMethod;
                    if (jsonData != null)
                    {
                        requestSettings.Json = jsonData;
                    }

                    sender.Send<ResponseJson>(userSettings, requestSettings, out var result);
                    if (result != null)
                    {
                        // The JSON reply is converted to XML with a result root, and any non-zero
                        // ErrorCode from the request settings becomes the return value.
                        xmlOutput = result.json.JsonToXmlDoc("result")?.OuterXml;
                    }

                    if (requestSettings.ErrorCode != 0)
                    {
                        errorCode = requestSettings.ErrorCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, !(ex is OperationCanceledException), new LoggerParams("json", jsonData?.ToString()));
                // The exception is swallowed only when ShowErrorRequested is set; the method then
                // returns -1.
                if (!ComMainStarter.ShowErrorRequested)
                {
                    throw;
                }

                errorCode = -1;
            }
            finally
            {
                // Clearing runs on success and on failure; when the settings were built,
                // xmlSettings has already been emptied by the server settings' Dispose.
                jsonData?.RemoveAll();
                xmlSettings?.RemoveAll();
            }

            return errorCode;
        }
    }

    #endregion
}
