/*
 * Sends KSRZIS requests for a COM caller and returns the reply as XML text together with a numeric
 * code. KsrzisServerSettings reads the server id from the user XML and derives the target host and
 * a URL pattern from it, using the core's server name and port for the local case. CudZadankaXml
 * and CudZadankaStr pass the user and data XML to SendToKsrzis. SendToKsrzis converts the data to
 * JSON, has Senders perform the request with the settings objects, and turns the JSON reply into
 * XML under a result root. CudZadankaStr then maps a reply whose item status is false to code 600.
 */
namespace valvivex.isin.ksrzis
{
    using valvivex.isin.logger;
    using valvivex.Tools;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Xml;
    using valvivex.isin.Tools;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    [Guid("4BB2DD69-B5EF-4A7E-97A6-03E704A2EA4C")]
    public class KsrzisServerSettings : ServerSettingsCustom, IDisposable
    {
        /// <summary>
        /// Cache for ServerID; 0 means the value has not been read yet.
        /// </summary>
        int serverID { get; set; }
        /// <summary>
        /// -1  = Nenalezeno
        /// 1   = Zivy Ksrzis Server
        /// 2   = TEST Ksrzis Server - eregws2.ksrzis.cz
        /// 3   = localhost
        /// </summary>
        public override int ServerID
        {
            get
            {
                if (serverID == 0)
                {
                    // The serverid element is found at any depth, so
                    // <user><serverid>2</serverid></user> gives 2. A missing element, unparsable
                    // text or a null XmlUser gives -1, and a stored 0 is read again on each
                    // access.
                    serverID = XmlUser == null ? -1 : int.TryParse(XmlUser.SelectSingleNode(".//*/serverid")?.InnerText, out int xid) ? xid : -1;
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

        /// <summary>
        /// referenční server
        /// </summary>
        /// <see cref="https://eregws.uzis.cz/eregtest/swagger/ui/index"/>
        public override string TargetServerName
        {
            get
            {
                // ID 1 selects the live host, and 3 or -3 the local VALVIVEX server built from the
                // core's name and port. Every other value, including the not-found -1, selects the
                // test host.
                switch (ServerID)
                {
                    case 1:
                        return @"https://eregws.uzis.cz/";
                    case 3:
                    case -3:
                        return String.Format(@"https://{0}:{1}", VALVIVEXServerName, VALVIVEXServerPort);
                    case 2:
                    case 0:
                    case -1:
                    case -2:
                    default:
                        return @"https://eregws2.ksrzis.cz/";
                }
            }
        }

        /// <see cref="https://eregws.uzis.cz/eregtest/swagger/ui/index"/>
        public override string Url
        {
            get
            {
                switch (ServerID)
                {
                    case 3:
                    case -3:
                        // The third format argument is the literal text {1}, so the local result
                        // still contains a {1} placeholder after host and port; the other branch
                        // keeps both {0} and {1}.
                        return String.Format(@"https://{0}:{1}/isin/{2}", VALVIVEXServerName, VALVIVEXServerPort, "{1}");
                    case 1:
                    case -1:
                    default:
                        return TargetServerName + "/{0}/{1}";
                }
            }
        }

        void Inicialize()
        {
            this.Uzivatel = "valvivex.isin";
            this.Heslo = "PASSWORD_PLACEHOLDER";
            this.WaitFormCaption = "Komunikace s eregws.uzis.cz.";
            this.WaitFormDetailMessage = "Probíhá komunikace se servery eregws.uzis.cz";
            this.UseApiKey = false;
            this.UseSslCertificate = false;
            // Requests run without an API key or client certificate, and server certificate
            // validation is not bypassed.
            this.serverCertPolicy.BypassCertificateValidation = false;
        }

        public KsrzisServerSettings(XmlDocument userXml)
        {
            this.XmlUser = userXml;
            Inicialize();
        }

        public KsrzisServerSettings(String userXml)
        {
            if (!String.IsNullOrEmpty(userXml))
            {
                this.XmlUser = new XmlDocument();
                this.XmlUser.LoadXml(userXml);
                Inicialize();
            }
            else
            {
                // A null or empty string is rejected before parsing; malformed XML makes LoadXml
                // throw.
                throw new ArgumentNullException("Parametr 'userXml' nemůže být prázdný");
            }
        }

        public void Dispose()
        {
            // XmlUser may be null here, as in the Reservatic settings.
            this.XmlUser?.RemoveAll();
            this.XmlUser = null;
            base.Dispose();
        }
    }

    #region COM

    /// <summary>
    /// ComKsrzis
    /// </summary>
    [ComVisible(true)]
    [Guid("C16C21D4-83A7-4F80-950C-65057B269EE3")]
    public class ComKsrzis
    {
        public int CudZadankaXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            var result = String.Empty;

            // The output stream is written whatever the code is, so with error display requested
            // it may carry an error document.
            var retCode = CudZadankaStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out result);

            StreamConventor.StringToIStream(xmlOutput, result);
            return retCode;
        }

        public int CudZadankaStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            Logger.MethodAndTrace(new LoggerParams("xmlUser", xmlUser), new LoggerParams("xmlData", xmlData));

            var retCode = SendToKsrzis("CudZadanka", RequestMethod.POST, "application/json", xmlUser, xmlData, out xmlOutput);

            // Only a zero code is inspected further; a non-zero code is returned with the output
            // unchanged.
            if (retCode == 0)
            {
                var xmlOut = new XmlDocument();
                try
                {
                    xmlOut.LoadXml(xmlOutput);
                    // SendToKsrzis wraps the reply in a result root, so
                    // <result><item><Status>False</Status></item></result> becomes code 600. The
                    // comparison ignores case, and a missing Status leaves the code at 0.
                    if (xmlOut.DocumentElement.SelectSingleNode("item/Status") != null && string.Equals(xmlOut.DocumentElement.SelectSingleNode("item/Status").InnerText, "false", StringComparison.OrdinalIgnoreCase))
                    {
                        retCode = 600;
                    }
                }
                catch (Exception ex)
                {
                    // Output that is not XML is only logged, so the caller still receives code 0.
                    Logger.Exception(ex, false);
                }
                finally
                {
                    xmlOut.RemoveAll();
                    xmlOut = null;
                }
            }

            Logger.ResultAndTrace(new LoggerParams("return", retCode));
            return retCode;
        }

        /// <summary>
        /// xmlData je volitelný
        /// </summary>
        private int SendToKsrzis(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, string xmlData, out string xmlOutput, JObject jsonData = null)
        {
            var errorCode = 0;
            xmlOutput = String.Empty;
            JObject jsonBody = null;
            XmlDocument xmlSettings = null;

            try
            {
                // The data is parsed here only so that malformed XML is rejected before any
                // request is made; when jsonData is given, it is sent instead of the converted
                // XML.
                if (!String.IsNullOrEmpty(xmlData))
                {
                    // je potřeba validovat Data
                    var dd = new XmlDocument();
                    dd.LoadXml(xmlData);

                    jsonBody = jsonData ?? JsonTool.XmlToJson(xmlData, true);
                }
                else if (jsonData != null)
                {
                    jsonBody = jsonData;
                }

                xmlSettings = new XmlDocument();
                xmlSettings.LoadXml(xmlUser);

                var aisType = ComMainStarter.Core.AisType;

                // The using blocks dispose in reverse order: requestSettings, then userSettings,
                // then sender. The server settings' Dispose empties xmlSettings before the finally
                // block clears it again.
                using (var sender = new Senders())
                using (var userSettings = new KsrzisServerSettings(xmlSettings))
                using (var requestSettings = new RequestSettings(xmlSettings))
                {
                    userSettings.AisType = aisType;
                    // The service name becomes the API method under an empty root, and
                    // ResponseIsArray is set for every KSRZIS call.
                    requestSettings.ApiRoot = "";
                    requestSettings.ApiMethod = serviceName;
                    requestSettings.DataIsJArray = false;
                    requestSettings.ResponseIsArray = true;
                    requestSettings.ContentType = contentType;
                    requestSettings.RequestMethod = requestMethod;
                    if (jsonBody != null)
                    {
                        requestSettings.Json = jsonBody;
                    }

                    sender.Send<ResponseJson>(userSettings, requestSettings, out var result);
                    if (result != null)
                    {
                        // The JSON reply becomes an XML document with a result root; OuterXml is
                        // null if that conversion yields no document.
                        xmlOutput = result.json.JsonToXmlDoc("result")?.OuterXml;
                    }

                    // A non-zero code recorded by the request settings replaces the default 0,
                    // even when output was produced.
                    if (requestSettings.ErrorCode != 0)
                    {
                        errorCode = requestSettings.ErrorCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, !(ex is OperationCanceledException), new LoggerParams("xml", xmlSettings?.OuterXml), new LoggerParams("json", jsonBody?.ToString()));
                // Failures are rethrown unless error display was requested; in that case the
                // error XML and its code are returned.
                if (!ComMainStarter.ShowErrorRequested)
                {
                    throw;
                }

                using (var writer = new ExceptionWriter(ex))
                {
                    xmlOutput = writer.ToXmlAsString();
                    errorCode = writer.ErrorCode;
                }
            }
            finally
            {
                // The JSON and XML documents are cleared on success and on failure alike.
                jsonBody?.RemoveAll();
                jsonBody = null;
                xmlSettings?.RemoveAll();
                xmlSettings = null;
            }

            return errorCode;
        }
    }

    #endregion
}
