/*
 * Warms up the local server by posting two SOAP requests, built from embedded resources, to its
 * Auth endpoint. Warmup is the background entry point: it takes a boxed CancellationToken and
 * calls TryWarmupServer up to 30 times, pausing three seconds after each attempt that does not
 * succeed. TryWarmupServer sends the GetCert request, waits three seconds and then sends
 * AisGetInfoByUrl, and it reports success only when both got a parseable response.
 * pingRequestToServer turns every failure, cancellation included, into false, so cancellation
 * surfaces through the token checks in its two callers.
 */
using System;
using System.Net;
using valvivex.lib;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using valvivex.servercorelib;

namespace valvivex.servercore
{
    /// <summary>
    /// Pomocna trida pro warmup serveru.
    /// </summary>
    public class WarmupHelper
    {
        /// <summary>
        /// Switch gating this class's Logger calls, named after the lower-cased class name and
        /// defaulting to "1".
        /// </summary>
        private static BooleanSwitch itf = new BooleanSwitch(typeof(WarmupHelper).Name.ToLowerInvariant(), "Protokoluje rozhraní " + typeof(WarmupHelper).Name, "1");

        private const int BEFORE_AISGETINFOBYURL_TIMEOUT = 3000;
        private const int RETRY_TIMEOUT_MILISECONDS = 3000;

        /// <summary>
        /// With the 3000 ms pause after each failed attempt, a server that never answers makes
        /// Warmup spend at least 30 × 3 s = 90 s pausing before it gives up.
        /// </summary>
        private const int START_SERVICE_MAX_RETRY_COUNT = 30;

        /// <summary>
        /// Returns true only when both requests got a parseable response. It returns null when
        /// either request failed or cancellation arrived during the pause, and false when an
        /// exception, cancellation included, reaches the catch.
        /// </summary>
        public static bool? TryWarmupServer(CancellationToken cancelToken)
        {
            Logger.WriteToLog(itf, "+TryWarmupServer");
            bool? result = null;
            try
            {
                cancelToken.ThrowIfCancellationRequested();
                var certContainsArgumentNull = pingRequestToServer(cancelToken, "http://cz.valvivex.com/IAuth/GetCert", "valvivex.servercorelib.GetCertCall.xml");
                cancelToken.ThrowIfCancellationRequested();
                if (certContainsArgumentNull)
                {
                    // WaitOne returns true when the token is cancelled within the 3000 ms, which
                    // skips the second request and leaves the result null.
                    if (!cancelToken.WaitHandle.WaitOne(BEFORE_AISGETINFOBYURL_TIMEOUT))
                    {
                        var aisGetInfoByUrlContainsArgumentNull = pingRequestToServer(cancelToken, "http://cz.valvivex.com/IAuth/AisGetInfoByUrl", "valvivex.servercorelib.AisGetInfoByUrlCall.xml");
                        cancelToken.ThrowIfCancellationRequested();
                        if (aisGetInfoByUrlContainsArgumentNull)
                        {
                            // teoreticky může být pořád nedokončený warmup, ale už je server inicializovaný a pokud nastala chyba, je taky bezpečný
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(itf, "TryWarmupServer", ex);
                ValvivexContainer.LogException(ex, "Chyba při WarmupService.Dispose");
                result = false;
            }

            Logger.WriteToLog(itf, "-TryWarmupServer", result);
            return result;
        }

        public static void Warmup(Object state)
        {
            Logger.WriteToLog(itf, "+Warmup", state);
            // The state must be a boxed CancellationToken; anything else makes this unboxing throw
            // before the first attempt, outside any catch.
            var cancelToken = (CancellationToken)state;
            for (int retry = 0; retry < START_SERVICE_MAX_RETRY_COUNT; retry++)
            {
                Logger.WriteToLog(itf, "Warmup", "retry", retry);
                try
                {
                    bool? warmedUp = TryWarmupServer(cancelToken);
                    // Both null and false count as failure and lead to another attempt after the
                    // pause.
                    if (warmedUp.HasValue && warmedUp.Value)
                    {
                        Logger.WriteToLog(itf, "Warmup", "Warmup done", retry);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteToLog(itf, "Warmup", ex, "Retry FAILED", retry);
                }

                // Doubles as the cancellable retry delay: a cancelled token returns at once, so
                // cancellation ends the loop instead of using up the remaining attempts.
                if (cancelToken.WaitHandle.WaitOne(RETRY_TIMEOUT_MILISECONDS))
                {
                    Logger.WriteToLog(itf, "Warmup", "Canceled");
                    break;
                }
            }

            Logger.WriteToLog(itf, "-Warmup");
        }

        /// <summary>
        /// Vrací zda nebyl vrácen argument_null
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <param name="soapAction"></param>
        /// <param name="requestBodyResourceName"></param>
        /// <returns></returns>
        private static bool pingRequestToServer(CancellationToken cancelToken, string soapAction, string requestBodyResourceName)
        {
            // Returns true when the server answers with an HTTP success status and a body that
            // loads as XML, even when that body is a SOAP fault. An HTTP error status, an
            // unreachable server, a missing embedded resource or cancellation all give false.
            Logger.WriteToLog(itf, "+pingRequestToServer", soapAction, requestBodyResourceName);

            bool result = false;
            try
            {
                var address = "http://127.0.0.1:12385/servercore/Auth"; // kvuli warmupu me schválně směřuji na port 12385, až se začne na 12387, tak se to na 100% změní
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(address);
                cancelToken.ThrowIfCancellationRequested();

                // A null proxy sends the request straight to the local endpoint instead of through
                // any system proxy.
                webRequest.Proxy = null;
                webRequest.Method = "POST";
                webRequest.ContentType = "text/xml; charset=utf-8";
                // Only this header differs between the two calls; it names the operation, while
                // the request always goes to the same local endpoint.
                webRequest.Headers.Add("SOAPAction", soapAction);

                using (Stream stream = webRequest.GetRequestStream())
                {
                    cancelToken.ThrowIfCancellationRequested();
                    using (var resourceStream = Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream(requestBodyResourceName))
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        // The buffer is sized from the resource's Length, and the whole resource
                        // is sent as the request body.
                        byte[] postBytes = new byte[resourceStream.Length];
                        resourceStream.Read(postBytes, 0, postBytes.Length);
                        cancelToken.ThrowIfCancellationRequested();
                        Logger.WriteToLog(itf, "pingRequestToServer", "RequestLength", postBytes.Length);
                        stream.Write(postBytes, 0, postBytes.Length);
                        cancelToken.ThrowIfCancellationRequested();
                    }
                }
                XmlDocument xmldocument = new XmlDocument();
                using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                {
                    cancelToken.ThrowIfCancellationRequested();
                    // A null resolver stops XmlDocument from fetching any external DTDs or
                    // entities the response references.
                    xmldocument.XmlResolver = null;
                    XmlNamespaceManager manager = new XmlNamespaceManager(xmldocument.NameTable);
                    manager.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                    using (Stream stream = response.GetResponseStream())
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        xmldocument.Load(stream);
                    }
                    cancelToken.ThrowIfCancellationRequested();
                    Logger.WriteToLog(itf, "pingRequestToServer", "GetResponse", response.StatusCode, response.StatusCode != HttpStatusCode.OK ? xmldocument?.OuterXml : null);
                    // A SOAP fault inside a successful HTTP response is only logged; the result
                    // still becomes true.
                    if (xmldocument.SelectSingleNode("/s:Envelope/s:Body/s:Fault", manager) != null)
                    {
                        Logger.WriteToLog(itf, "pingRequestToServer", "SOAP-Fault", response.StatusCode, xmldocument?.OuterXml);
                    }
                }
                result = true;
            }
            catch (System.Net.WebException webEx)
            {
                Logger.WriteToLog(itf, "pingRequestToServer", webEx);
                result = false;
                ValvivexContainer.LogException(webEx, string.Format("Webová chyba při pingu na server soapAction:{0}, requestBodyResourceName:{1}", soapAction, requestBodyResourceName));
                try
                {
                    // Response is null when no HTTP response arrived; the exception that follows
                    // is swallowed by the empty catch.
                    using (var reader = new StreamReader(webEx.Response.GetResponseStream()))
                    {
                        Trace.WriteLineIf(itf.Enabled, reader.ReadToEnd());
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog(itf, "pingRequestToServer", ex);
                result = false;
                ValvivexContainer.LogException(ex, string.Format("Chyba při pingu na server soapAction:{0}, requestBodyResourceName:{1}", soapAction, requestBodyResourceName));
            }

            Logger.WriteToLog(itf, "-pingRequestToServer", result);
            return result;
        }
    }
}
