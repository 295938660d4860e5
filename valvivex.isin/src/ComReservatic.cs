/*
 * Calls a reservation REST service and returns its JSON answers converted to XML. Each Xml method
 * reads the user stream, and sometimes the data stream, into a string, calls the matching Str
 * method and writes the result into the output stream. The Str methods build a relative service
 * name, optionally with query parameters taken from the data XML, and pass it to SendToReservatic,
 * which logs the call and converts exceptions into an error code. SendToReservaticInternal builds
 * server and request settings from the user XML, sends the request and turns the JSON reply into
 * XML under a "result" root. Every shown caller uses GET, the JSON content type and no body.
 */
using valvivex.isin.logger;
using valvivex.Tools;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json.Linq;
using System.Xml;

namespace valvivex.isin
{
    /// <summary>
    /// The class-level ComVisible exposes these public methods to COM without per-method
    /// attributes, and the GUID fixes the class id that clients register against.
    /// </summary>
    [ComVisible(true)]
    [Guid("98A88A2E-C47B-425F-B661-BB35E252489E")]
    public class ComReservatic : IDisposable
    {
        public void Dispose()
        {

        }

        // Vrátí výčet dostupných kalendářů pro specifikovanou službu.
        public int VratCalendarsXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratCalendarsStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }


        public int VratCalendarsStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            // Malformed xmlData throws here, outside SendToReservatic's handler, so it reaches the
            // caller as an exception.
            XmlDocument ind = new XmlDocument();
            ind.LoadXml(xmlData);
            string serviceName = "calendars";
            // The XPath starts at the document node, so the root element must be named data; when
            // the service element is missing, null is passed as the value.
            UrlBuilder.AppendParam(ref serviceName, "service_id", ind.SelectSingleNode("data/service")?.InnerText);
            return SendToReservatic(serviceName, RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        // Vrátí výčet služeb.
        public int VratServicesXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratServicesStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        public int VratServicesStr(string xmlUser, out string xmlOutput)
        {
            // No data XML is needed, because the bare collection name is the whole service name.
            return SendToReservatic("services", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        // Vrátí seznam operací.
        public int VratOperationsXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratOperationsStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        public int VratOperationsStr(string xmlUser, out string xmlOutput)
        {
            return SendToReservatic("operations", RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        // Vrátí seznam rezervací splňujících filtr.
        public int VratRezervaceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratRezervaceStr(StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        // Vrátí seznam pojišťoven.
        public int VratInsuranceXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratInsuranceStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        // Vrátí seznam států.
        public int VratCountriesXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratCountriesStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;
        }

        // Vrátí seznam očkování.
        public int VratVaccinesXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratVaccinesStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
            return ret;

        }

        // Vrátí seznam anamnéz.
        public int VracAnamnesesXml(IStream xmlUser, IStream xmlOutput)
        {
            string sxmlOutput;
            int ret = VratAnamnesesStr(StreamConventor.ToString(xmlUser), out sxmlOutput);
            xmlOutput.StringToIStream(sxmlOutput);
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
            XmlDocument ind = new XmlDocument();
            ind.LoadXml(xmlData);
            // Yields "" when the element under the root is missing; it is used for parameters that
            // have no fallback.
            string getValue(XmlDocument inxml, string xpath) => inxml?.DocumentElement.SelectSingleNode(xpath) == null ? "" : inxml.DocumentElement.SelectSingleNode(xpath).InnerText;
            // Yields null for a missing element, so the ?? chains below can fall through to the
            // next choice.
            string getNullValue(XmlDocument inxml, string xpath)=>inxml?.DocumentElement.SelectSingleNode(xpath)?.InnerText;

            string serviceName = "reservations";
            // Without lastModifiedStamp, a fixed earliest timestamp is sent instead.
            UrlBuilder.AppendParam(ref serviceName, "last_modified_stamp", getNullValue(ind, "lastModifiedStamp") ?? "0000-01-01T00:00:00+00:00");
            UrlBuilder.AppendParam(ref serviceName, "service_id", getValue(ind, "service"));
            // date_from takes dateFrom, else date, else today's local date formatted as
            // yyyy-MM-dd.
            UrlBuilder.AppendParam(ref serviceName, "date_from", getNullValue(ind, "dateFrom") ?? getNullValue(ind, "date") ?? DateTime.Now.ToString("yyyy-MM-dd"));
            // date_to falls back further: dateTo, then dateFrom, then date, then today. Data with
            // only date gives the same day at both ends, and data with only dateFrom gives a range
            // that starts and ends on that day.
            UrlBuilder.AppendParam(ref serviceName, "date_to", getNullValue(ind, "dateTo") ?? getNullValue(ind, "dateFrom") ?? getNullValue(ind, "date") ?? DateTime.Now.ToString("yyyy-MM-dd"));
            UrlBuilder.AppendParam(ref serviceName, "operation_id", getValue(ind, "operation"));
            UrlBuilder.AppendParam(ref serviceName, "calendar_id", getValue(ind, "calendar"));
            UrlBuilder.AppendParam(ref serviceName, "status", getNullValue(ind, "status") ?? "kept");
            return SendToReservatic(serviceName, RequestMethod.GET, "application/json", xmlUser, null, out xmlOutput);
        }

        public int SendToReservatic(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime methodStarted = Logger.Method(new LoggerParams("serviceName", serviceName),
                                                   new LoggerParams("contentType", contentType),
                                                   new LoggerParams("requestMethod", requestMethod.ToString()),
                                                   new LoggerParams("xmlUser", xmlUser),
                                                   new LoggerParams("xmlData", xmlData));
            // The out parameter must be assigned on every path; on the exception path only ret is
            // reset afterwards.
            int ret = -1;
            xmlOutput = "";

            try
            {
                ret = SendToReservaticInternal(serviceName, requestMethod, contentType, xmlUser, out xmlOutput);
            }
            catch (Exception ex)
            {
                // SendToReservaticInternal has already logged the exception before rethrowing it,
                // so only the error code is taken here and no error XML is produced.
                using (ExceptionWriter wrt = new ExceptionWriter(ex))
                {
                    ret = wrt.ErrorCode;
                }
            }
            Logger.Result(methodStarted, new LoggerParams("res", ret.ToString()),
                                                  new LoggerParams("xmlOutput", xmlOutput));
            return ret;
        }

        /// <summary>
        /// Returns 0 on success and the request's error code when the sender reports one. On an
        /// exception it returns -1 if ShowErrorRequested is set, and otherwise rethrows.
        /// </summary>
        public int SendToReservaticInternal(string serviceName, RequestMethod requestMethod, string contentType, string xmlUser, out string xmlOutput)
        {
            int ret = 0;
            xmlOutput = string.Empty;
            JObject jsonObject = null;
            JObject jsonOutObject = null;
            XmlDocument xmlin = null;
            try
            {
                xmlin = new XmlDocument();
                // The user XML is parsed once and shared by both settings objects.
                xmlin.LoadXml(xmlUser);
                string aisType = MainComStarter.Core.AisType;
                using (Senders sender = new Senders())
                using (ReservaticServerSettings ssets = new ReservaticServerSettings(xmlin))
                using (RequestSettings rsets = new RequestSettings(xmlin))
                {
                    // The AIS type comes from the global MainComStarter.Core, not from the user
                    // XML.
                    ssets.AisType = aisType;
                    ssets.serverCertPolicy.BypassCertificateValidation = false;
                    // With an empty ApiRoot, the service name together with any query string forms
                    // the whole API method.
                    rsets.ApiRoot = "";
                    rsets.ApiMethod = serviceName;
                    rsets.DataIsJArray = false;
                    rsets.ResponseIsArray = true;
                    rsets.ContentType = contentType;
                    rsets.RequestMethod = requestMethod;
                    if (jsonObject != null)
                    {
                        rsets.Json = jsonObject;
                    }
                    ResponseJson refreshToken;    
                    sender.Send<ResponseJson>(ssets, rsets, out refreshToken);
                    if (refreshToken != null)
                    {
                        // The reply is converted to XML under a "result" root; if the conversion
                        // yields null, the ?. operator makes xmlOutput null rather than empty.
                        xmlOutput = refreshToken.json.JsonToXmlDoc("result")?.OuterXml;
                    }
                    // A nonzero ErrorCode set on the request settings during Send replaces the 0
                    // result, while xmlOutput keeps any converted response.
                    if (rsets.ErrorCode != 0)
                    {
                        ret = rsets.ErrorCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // The second argument is false only for OperationCanceledException, and the user
                // XML and any JSON payload are logged along with the exception.
                Logger.Exception(ex, !(ex is OperationCanceledException), new LoggerParams("xml", xmlin?.OuterXml), new LoggerParams("json", jsonObject?.ToString()));
                // Unless ShowErrorRequested is set, the exception propagates to SendToReservatic,
                // which turns it into an error code.
                if (!MainComStarter.ShowErrorRequested)
                {
                    throw;
                }
                ret = -1;
            }
            finally
            {
                // Runs after the using blocks have disposed the sender and both settings objects,
                // and empties the parsed user document.
                jsonObject?.RemoveAll();
                jsonOutObject?.RemoveAll();
                if (xmlin!=null)xmlin.RemoveAll();
            }
            return ret;
        }
    }
}
