/*
 * Sends one request to a web service and returns the result as XML plus an integer status, where 0
 * means success and a nonzero value is an error code. Both SendToService overloads clear
 * LastException and delegate to SendToServiceInternal. That method turns XML or JSON input into a
 * JSON body and builds server and request settings from the user XML. It then dispatches on
 * ResponseType to a SendAs helper, which turns the reply into XML and copies request.ErrorCode
 * into the result. At each level ComMainStarter.ShowErrorRequested decides what happens to an
 * exception: it becomes an ExceptionWriter error code when set and is rethrown otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.Tools;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;
using Newtonsoft.Json.Linq;
using valvivex.isin.logger;

namespace valvivex.isin
{
    [ComVisible(false), Guid("B06CEDC4-DD28-4395-96E7-33124B496676"), ClassInterface(ClassInterfaceType.None)]
    internal static class SendToServices
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy; the initializers run only on the thread
        /// that first touches the class, but other threads start at the same defaults 0 and null.
        /// ErrorCode and ResponseJson are assigned only in SendAsResponseJson and are not reset at
        /// the start of a call, so they can still hold values from an earlier JSON call on the same
        /// thread.
        /// </summary>
        [ThreadStatic]
        public static int ErrorCode = 0;
        [ThreadStatic]
        public static Exception Exception = null;
        [ThreadStatic]
        public static JObject ResponseJson = null;

        /// <summary>
        /// The setter both stores the value in the thread-static Exception field and passes it to
        /// Logger.Exception, including the null assigned at the start of every call; assigning the
        /// field directly skips that logging.
        /// </summary>
        public static Exception LastException
        {
            get { return SendToServices.Exception; }
            private set
            {
                SendToServices.Exception = value;
                Logger.Exception(value, false);
            }
        }

        /// <summary>
        /// Both input streams are read into strings before the internal call, and the finally block
        /// writes xmlRes into xmlOutput even when an exception escapes, so on failure the stream
        /// receives whatever text was assigned before it, or an empty string.
        /// </summary>
        public static int SendToService(
                    string serviceRoot,
                    string serviceName,
                    RequestMethod requestMethod,
                    ResponseType responseType,
                    IStream xmlUser,
                    IStream xmlData,
                    IStream xmlOutput,
                    JObject jsonData = null,
                    bool responseIsArray = false
                    )
        {
            int res = -1;
            string xmlRes = string.Empty;
            LastException = null;

            try
            {
                res = SendToServiceInternal(serviceRoot, serviceName, requestMethod, responseType, StreamConventor.ToString(xmlUser), StreamConventor.ToString(xmlData), out xmlRes, jsonData, responseIsArray);
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                // Reached for example when stream conversion fails, since SendToServiceInternal
                // handles its own exceptions in this mode; the returned code comes from
                // ExceptionWriter.
                LastException = ex;

                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    res = err.ErrorCode;
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                // SendToServiceInternal has already set LastException before rethrowing, so the
                // same exception passes through Logger.Exception a second time here.
                LastException = ex;
                throw;
            }
            finally
            {
                StreamConventor.StringToIStream(xmlOutput, xmlRes);
            }
            return res;
        }

        /// <summary>
        /// String variant of the overload above with the same error handling; xmlOutput is filled
        /// directly by SendToServiceInternal through the out parameter, with no stream conversion.
        /// </summary>
        public static int SendToService(
                    string serviceRoot,
                    string serviceName,
                    RequestMethod requestMethod,
                    ResponseType responseType,
                    string xmlUser,
                    string xmlData,
                    out string xmlOutput,
                    JObject jsonData = null,
                    bool responseIsArray = false
                    )
        {
            int res = -1;
            xmlOutput = string.Empty;
            LastException = null;

            try
            {
                res = SendToServiceInternal(serviceRoot, serviceName, requestMethod, responseType, xmlUser, xmlData, out xmlOutput, jsonData, responseIsArray);
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                LastException = ex;

                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    res = err.ErrorCode;
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                LastException = ex;
                throw;
            }
            return res;
        }

        /// <summary>
        /// With ShowErrorRequested set, an exception is stored, logged and passed to ExceptionWriter,
        /// and its error code is returned unless an error code was already set.
        /// </summary>
        public static int SendToServiceInternal(
                            string serviceRoot,
                            string serviceName,
                            RequestMethod requestMethod,
                            ResponseType responseType,
                            string xmlUser,
                            string xmlData,
                            out string xmlOutput,
                            JObject jsonData = null,
                            bool responseIsArray = false
                            )
        {
            Logger.Method(
                            new LoggerParams("serviceRoot", serviceRoot),
                            new LoggerParams("serviceName", serviceName),
                            new LoggerParams("requestMethod", requestMethod.ToString()),
                            new LoggerParams("resposeType", responseType.ToString())
                            );

            // Starts as success; only a nonzero request.ErrorCode from a SendAs helper or an
            // ExceptionWriter code in the catch changes it.
            int res = 0;
            xmlOutput = string.Empty;

            JObject jsonContent = null;
            JObject jsonResult = null;
            XmlDocument docUser = null;

            try
            {
                // For a non-GET call without jsonData, any xmlData that Helper.IsNullOrEmpty
                // accepts becomes an empty string, so the check below skips XML parsing and an
                // empty JObject is sent as the body.
                if (Helper.IsNullOrEmpty(xmlData) && jsonData == null && requestMethod != RequestMethod.GET)
                {
                    xmlData = string.Empty;
                }

                if (!string.IsNullOrEmpty(xmlData))
                {
                    // LoadXml throws on malformed XML, so bad data fails here before any request
                    // is built.
                    XmlDocument docData = new XmlDocument();
                    docData.LoadXml(xmlData);
                    // jsonData takes precedence: with xmlData "<a/>" and jsonData {x:1}, the body
                    // is {x:1} and the XML is only checked for well-formedness.
                    jsonContent = jsonData ?? JsonTool.XmlToJson(xmlData, true);
                }
                else if (jsonData != null)
                {
                    jsonContent = jsonData;
                }
                else if (requestMethod != RequestMethod.GET)
                {
                    // A GET without input leaves jsonContent null, so request.Json is never
                    // assigned and no body is set.
                    jsonContent = new JObject();
                }

                // The user XML configures both ServerSettings and RequestSettings; malformed text
                // throws here, before anything is sent.
                docUser = new XmlDocument();
                docUser.LoadXml(xmlUser);
                string aisType = ComMainStarter.Core.AisType;
                // The three objects are disposed in reverse order after the switch, so an
                // exception from Dispose arrives after res may already hold a request error code.
                using (Senders sender = new Senders())
                using (ServerSettings settings = new ServerSettings(docUser))
                using (RequestSettings request = new RequestSettings(docUser))
                {
                    settings.AisType = aisType;
                    // Certificate validation stays on, and the body is always sent as a JSON
                    // object, not an array; only the expected response shape follows
                    // responseIsArray.
                    settings.serverCertPolicy.BypassCertificateValidation = false;
                    request.ApiRoot = serviceRoot;
                    request.ApiMethod = serviceName;
                    request.DataIsJArray = false;
                    request.ResponseIsArray = responseIsArray;
                    request.RequestMethod = requestMethod;
                    request.ContentType = "application/json";
                    if (jsonContent != null)
                    {
                        request.Json = jsonContent;
                    }

                    switch (responseType)
                    {
                        case ResponseType.JSON:
                            SendAsResponseJson(ref xmlOutput, ref res, sender, settings, request); break;

                        case ResponseType.PDF:
                            SendAsResponsePdf(ref xmlOutput, ref res, sender, settings, request); break;

                        case ResponseType.TEXTPLAIN:
                            SendAsResponsePlainText(ref xmlOutput, ref res, sender, settings, request); break;

                        // Any other response type sends nothing and returns 0 with an empty
                        // xmlOutput.
                        default: break;
                    }
                }
            }
            catch (Exception ex) when (ComMainStarter.ShowErrorRequested)
            {
                LastException = ex;

                using (ExceptionWriter err = new ExceptionWriter(ex))
                {
                    // Keeps an error code already set by a SendAs helper: request.ErrorCode 7
                    // followed by a throwing Dispose still returns 7.
                    if (res == 0)
                    {
                        res = err.ErrorCode;
                    }
                }
            }
            catch (Exception ex) when (!ComMainStarter.ShowErrorRequested)
            {
                LastException = ex;
                throw;
            }
            finally
            {
                // When the caller passed jsonData, jsonContent is that same object, so RemoveAll
                // empties the caller's JObject after the call, whether it returned or threw.
                jsonContent?.RemoveAll();
                jsonResult?.RemoveAll();
                docUser?.RemoveAll();
            }
            return res;
        }

        private static void SendAsResponsePlainText(ref string xmlOutput, ref int res, Senders sender, ServerSettings settings, RequestSettings request)
        {
            ResponsePlainText responsePlainText = null;
            // A null response leaves xmlOutput unchanged, while a nonzero request.ErrorCode sets
            // res either way, so output text and an error code can both come back.
            sender.Send<ResponsePlainText>(settings, request, out responsePlainText);
            if(responsePlainText != null)
            {
                // The plain text is stored as a value named data inside a result root element.
                Xml xml = new Xml("<result />");
                xml.CreateOrEditSingleValue("data", responsePlainText.ToString());
                xmlOutput = xml.ToString();
            }
            if (request.ErrorCode != 0)
            {
                res = request.ErrorCode;
            }
        }

        private static void SendAsResponseJson(ref string xmlOutput, ref int res, Senders sender, ServerSettings settings, RequestSettings request)
        {
            ResponseJson responseJson = null;
            sender.Send<ResponseJson>(settings, request, out responseJson);
            if (responseJson != null)
            {
                // The root element is named result; if JsonToXmlDoc returns null, the ?. makes
                // xmlOutput null rather than empty.
                xmlOutput = JsonTool.JsonToXmlDoc(responseJson.json, "result")?.OuterXml;
                ResponseJson = responseJson.json;
            }
            if (request.ErrorCode != 0)
            {
                // Assigned to the field, not LastException, so this exception is kept without
                // being logged.
                Exception = sender.GetException();
                ErrorCode = request.ErrorCode;
                res = request.ErrorCode;
            }
        }

        private static void SendAsResponsePdf(ref string xmlOutput, ref int res, Senders sender, ServerSettings settings, RequestSettings request)
        {
            ResponsePdf responsePdf = null;
            sender.Send<ResponsePdf>(settings, request, out responsePdf);
            if (responsePdf != null)
            {
                // PDF replies are converted through their json property like JSON replies, but
                // nothing is stored in the thread-static fields.
                xmlOutput = JsonTool.JsonToXmlDoc(responsePdf.json, "result")?.OuterXml;
            }
            if (request.ErrorCode != 0)
            {
                res = request.ErrorCode;
            }
        }
    }
}
