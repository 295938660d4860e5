/*
 * Sends HTTP requests to the server named by an ICgmserverInvokerCore and returns the raw response
 * bytes, either as they are, decoded as UTF-8 text, or written to a file. Each public method joins
 * a context path and a name into a relative URL, picks a default verb, and hands off to one
 * byte-based InvokeWebRequest. That method builds an HTTPS request with identification headers,
 * lets optional core interfaces change the verb, types, headers, timeout and client certificate,
 * and waits for the reply. Every call on one instance shares the constructor's verb and
 * cancellation source. Static switches control tracing.
 */
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace VALVIVEX.Tools.cgmserver
{
    public class CgmserverInvoker : valvivex.lib.cgmserver.ICgmserverInvoker_v2, valvivex.lib.cgmserver.ICgmserverDavInvoker_v2
    {
        /// <summary>
        /// Semicolon-joined list of text media types, tested with a substring check: a bare type
        /// such as application/json matches, and so does an empty string, while a type with
        /// parameters matches only when that exact text occurs in the list.
        /// </summary>
        private const string c_textContentType =
              "text/css;" +
              "text/csv;" +
              "text/html;" +
              "text/javascript;" +
              "text/plain;" +
              "text/xml;" +
              "application/javascript;" +
              "application/json;" +
              "application/xml;" +
              "application/xhtml+xml;" +
              "application/ld+json;" +
              "application/problem+json";

        /// <summary>
        /// Traces call entry and exit and is on by default; its switch name is the lowercased class
        /// name, and like the other switches it can be set from the diagnostics configuration.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(CgmserverInvoker).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(CgmserverInvoker)}", "1");
        /// <summary>
        /// Gates the request and response detail logging; the header dump also needs httpheader,
        /// and a large non-text request body is printed only with httpcontentnorestrict.
        /// </summary>
        static BooleanSwitch ssIntfContent = new BooleanSwitch("httpcontent", $"Povoluje logování zkráceného obsahu (max. 125 kb) http komunikace", "0");
        static BooleanSwitch ssIntfHeader = new BooleanSwitch("httpheader", $"Povoluje logování hlaviček z http komunikace", "0");
        static BooleanSwitch ssInftContentNoRestrict = new BooleanSwitch("httpcontentnorestrict", $"Povoluje logování celého obsahu http komunikace", "0");
        /// <summary>
        /// Public so other code can read it; while off, the Authorization request header is masked
        /// in the header log.
        /// </summary>
        public static BooleanSwitch ssAutentificationEnabled = new BooleanSwitch("autentificationenabled", $"Povoluje zobrazování přihlašovacích údajů v logách", "0");

        /// <summary>
        /// Read on every request for server name, port and identity values; the optional interfaces
        /// it also implements switch on the extra steps in InvokeWebRequest.
        /// </summary>
        valvivex.lib.cgmserver.ICgmserverInvokerCore core;

        /// <summary>
        /// Watched while waiting for the response; this class never cancels its own default source,
        /// so cancelling needs a source passed to the constructor.
        /// </summary>
        System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// Default lets each public method choose its own verb; any other value replaces that
        /// choice, except in DeleteFile.
        /// </summary>
        valvivex.lib.cgmserver.HttpMethod requestMethod = valvivex.lib.cgmserver.HttpMethod.Default;

        public CgmserverInvoker(int hwnd, valvivex.lib.cgmserver.ICgmserverInvokerCore core, valvivex.lib.cgmserver.HttpMethod requestMethod = valvivex.lib.cgmserver.HttpMethod.Default, System.Threading.CancellationTokenSource tokenSource = null)
        {
            this.core = core;
            this.requestMethod = requestMethod;
            // Only an explicit Default is replaced, using an ICgmserverInvokerExtendedCore2
            // HttpMethod text that parses case-insensitively; text that does not parse leaves
            // Default, though InvokeWebRequest still applies that text to each request.
            if (requestMethod == valvivex.lib.cgmserver.HttpMethod.Default)
            {
                var ext = core as valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore2;
                if (ext != null)
                {
                    if (Enum.TryParse<valvivex.lib.cgmserver.HttpMethod>(ext.HttpMethod, true, out var httpMethod))
                    {
                        this.requestMethod = httpMethod;
                    }
                }
            }
            // A null argument keeps the source created at field initialisation.
            if (tokenSource != null)
            {
                this.tokenSource = tokenSource;
            }
        }

        public void DeleteFile(int hwnd, string contextPath, string relUrl)
        {
            string fullUrl = contextPath + relUrl;

            // Always DELETE with an empty body, which becomes a zero-length request; requestMethod
            // is not consulted here.
            InvokeWebRequest(hwnd, fullUrl, "DELETE", "");
        }

        public void DownloadFile(int hwnd, string contextPath, string relUrl, string outputPath)
        {
            string fullUrl = contextPath + relUrl;
            // GET unless a non-Default requestMethod was set; the file is written, replacing any
            // existing one, only when a response body was read.
            var outputData = InvokeWebRequest(hwnd, fullUrl, requestMethod == valvivex.lib.cgmserver.HttpMethod.Default ? "GET" : this.requestMethod.ToString(), new byte[] { });
            if (outputData != null)
            {
                System.IO.File.WriteAllBytes(outputPath, outputData);
            }
        }

        public void DownloadFile(int hwnd, string contextPath, string relUrl, string content, string outputPath)
        {
            string fullUrl = contextPath + relUrl;
            // With Default, content for which IsNullOrEmpty is true selects GET and anything else
            // POST; e.g. content "{}" sends POST with those two UTF-8 bytes as the body.
            var outputData = InvokeWebRequest(hwnd, fullUrl, requestMethod == valvivex.lib.cgmserver.HttpMethod.Default ? (content.IsNullOrEmpty() ? "GET" : "POST") : requestMethod.ToString(), content);
            if (outputData != null)
            {
                System.IO.File.WriteAllBytes(outputPath, outputData);
            }
        }

        public byte[] Invoke(int hwnd, string contextPath, string function, byte[] data)
        {
            string fullUrl = contextPath + function;

            // The byte payload is sent unchanged, with POST as the default verb.
            return InvokeWebRequest(hwnd, fullUrl, requestMethod == valvivex.lib.cgmserver.HttpMethod.Default ? "POST" : this.requestMethod.ToString(), data);
        }

        public string Invoke(int hwnd, string contextPath, string function, string data = null)
        {
            string fullUrl = contextPath + function;

            string result;

            var outputData = InvokeWebRequest(hwnd, fullUrl, requestMethod == valvivex.lib.cgmserver.HttpMethod.Default ? "POST" : this.requestMethod.ToString(), data);
            if (outputData != null)
            {
                // This StreamReader constructor detects byte-order marks, so a leading UTF-8 BOM
                // in the reply is not part of the returned string.
                using (var reader = new StreamReader(new MemoryStream(outputData), new UTF8Encoding(false)))
                {
                    result = reader.ReadToEnd();
                }
            }
            else
            {
                // A missing response body gives null rather than an empty string.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Percent-encodes the value with Uri.EscapeDataString unless escapeData is false; e.g. "a
        /// b/c" is sent as "a%20b%2Fc". A null value is passed on as null.
        /// </summary>
        void HeadersAddSafe(HttpWebRequest rq, string header, string headerValue, bool escapeData = true)
        {
            string escaped = headerValue == null ? null : (escapeData ? Uri.EscapeDataString(headerValue) : headerValue);
            rq.Headers.Add(header, escaped);
        }

        /// <summary>
        /// Text payloads go out as UTF-8 bytes; null is treated like an empty string, so the
        /// request then carries no body.
        /// </summary>
        private byte[] InvokeWebRequest(int hwnd, string relativeUrl, string method, string data)
        {
            if (data == null)
            {
                data = "";
            }

            return InvokeWebRequest(hwnd, relativeUrl, method, Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Header and option steps all run before the body is written, because an HttpWebRequest
        /// takes no header changes once its request stream is opened. Returns the whole response
        /// body, or rethrows a WebException after recording its error body.
        /// </summary>
        private byte[] InvokeWebRequest(int hwnd, string relativeUrl, string method, byte[] data)
        {
            byte[] output = null;

            if (ssIntf.Enabled)
            {
                Trace.WriteLine($"[{ssIntf.DisplayName}]|+InvokeWebPost|{DateTime.Now.ToString("o")}|{hwnd}|{relativeUrl}|{data}");
            }

            string baseUrl = $"https://{core.ServerName}:{core.ServerPort}/";

            string absoluteUrl = new Uri(new Uri(baseUrl, UriKind.Absolute), relativeUrl).AbsoluteUri;

            if (ssIntf.Enabled)
            {
                Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost.Url|{absoluteUrl}");
            }

            var webRequest = (HttpWebRequest)HttpWebRequest.Create(absoluteUrl);
            // A missing, blank or "0" proxy setting disables proxying; any other value selects the
            // system default proxy, so the setting's text is not used as an address.
            string proxyString = System.Configuration.ConfigurationManager.AppSettings["proxy"];
            webRequest.Proxy = string.IsNullOrWhiteSpace(proxyString) || "0".Equals(proxyString) ? null : System.Net.WebRequest.DefaultWebProxy;
            webRequest.Method = method;
            // Defaults that the core 3 interfaces below may replace.
            webRequest.ContentType = "application/json; charset=utf-8";
            webRequest.Accept = @"*/*";
            // Identity values are percent-encoded, except the client version and, further down,
            // the AIS type and URL, which go out as given.
            HeadersAddSafe(webRequest, @"X-VALVIVEX-USERID", core.AisUserId.ToString(System.Globalization.CultureInfo.InvariantCulture), true);
            HeadersAddSafe(webRequest, @"X-VALVIVEX-AUTHUSERID", core.AisAuthUserId, true);
            HeadersAddSafe(webRequest, @"X-VALVIVEX-CLIENTID", core.ClientId, true);
            HeadersAddSafe(webRequest, @"X-VALVIVEX-COMPNAME", core.CompName, true);
            HeadersAddSafe(webRequest, @"X-VALVIVEX-G2EXTENDEDINFO", core.G2ExtendedInfo, true);
            HeadersAddSafe(webRequest, @"X-VALVIVEX-CLIENTVER", core.ClientVer, false);
            // Format N gives 32 hex digits without hyphens.
            HeadersAddSafe(webRequest, @"X-VALVIVEX-DBID", core.AisDbId.ToString("N"));
            // Each request gets a newly generated 22-character id.
            HeadersAddSafe(webRequest, @"X-VALVIVEX-CON", GuidEncoder.Encode(Guid.NewGuid()));

            if (core is valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore1 ext1)
            {
                if (ext1.BaseAuthorization.IsNotNullOrEmpty())
                {
                    // Added directly rather than through HeadersAddSafe, so the credential text is
                    // not percent-encoded.
                    webRequest.Headers.Add("Authorization", ext1.BaseAuthorization);
                }
            }

            var cex2 = core as valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore2;
            if (cex2 != null)
            {
                // Any non-empty text here overrides the verb picked by the caller, including
                // DELETE from DeleteFile and a requestMethod given to the constructor.
                if (!string.IsNullOrEmpty(cex2.HttpMethod))
                {
                    webRequest.Method = cex2.HttpMethod;
                }
            }


            // The settable variant takes precedence over ICgmserverInvokerCore3 for accept type,
            // content type and headers; when neither supplies a value, the current setting stays.
            if (core is valvivex.lib.cgmserver.ICgmserverInvokerCore3Set || core is valvivex.lib.cgmserver.ICgmserverInvokerCore3)
            {
                var cc3Set = core as valvivex.lib.cgmserver.ICgmserverInvokerCore3Set;
                var cc3 = core as valvivex.lib.cgmserver.ICgmserverInvokerCore3;


                webRequest.Accept = cc3Set?.ResponseAccept ?? cc3?.ResponseAccept ?? webRequest?.Accept ?? @"*/*";
                webRequest.ContentType = cc3Set?.ContentType ?? cc3?.ContentType ?? webRequest?.ContentType ?? "application/json";

                if (cc3Set?.Headers != null || cc3?.Headers != null)
                {
                    // Headers come from the first non-null collection only, not merged, and every
                    // value is percent-encoded.
                    var headers = cc3Set?.Headers ?? cc3?.Headers;
                    foreach (var header in headers)
                    {
                        HeadersAddSafe(webRequest, header.Key, header.Value);
                    }
                }
            }

            var cex4 = core as valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore4;
            if (cex4 != null)
            {
                // This timeout also bounds the wait for the response below; without this interface
                // the HttpWebRequest default of 100 seconds applies.
                webRequest.Timeout = cex4.Timeout;
            }
            var core2 = core as valvivex.lib.cgmserver.ICgmserverInvokerCore2;
            if (core2 != null)
            {
                // Typed values come from ICgmserverInvokerCore2; other cores are probed by
                // reflection for public AisType and AisUrl properties, whose values are turned
                // into text with ToString.
                HeadersAddSafe(webRequest, @"X-VALVIVEX-AISTYPE", core2.AisType, false);
                HeadersAddSafe(webRequest, @"X-VALVIVEX-AISURL", core2.AisUrl, false);
            }
            else
            {
                {
                    var p = core.GetType().GetProperty("AisType");
                    if (p != null)
                    {
                        HeadersAddSafe(webRequest, @"X-VALVIVEX-AISTYPE", p.GetValue(core, null).ToString(), false);
                    }
                }

                {
                    var p = core.GetType().GetProperty("AisUrl");
                    if (p != null)
                    {
                        HeadersAddSafe(webRequest, @"X-VALVIVEX-AISURL", p.GetValue(core, null).ToString(), false);
                    }
                }
            }

            var ext5 = core as valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore5;
            if (ext5 != null)
            {
                // The client certificate is attached only for an HTTPS target, which holds unless
                // relativeUrl was absolute with another scheme.
                if (ext5.SslCertificate != null && webRequest.RequestUri.Scheme == Uri.UriSchemeHttps)
                {
                    webRequest.ClientCertificates.Add(ext5.SslCertificate);
                }
            }

            // Disposing the request stream completes the upload before the response is requested.
            if (data.Length != 0)
            {
                using (var os = webRequest.GetRequestStream())
                {
                    os.Write(data, 0, data.Length);
                }
            }
            else if (webRequest.Method != "GET" && webRequest.Method != "HEAD")
            {
                // An empty POST, PUT or DELETE still states its length, as servers require it.
                webRequest.ContentLength = 0;
            }

            // Request details are traced only with the httpcontent switch on.
            if (ssIntfContent.Enabled)
            {
                Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Timeout|{webRequest.Timeout}");
                Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Method|{webRequest.Method}");
                Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Uri|{webRequest.RequestUri}");
                if (webRequest.ContentType != null)
                {
                    Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|ContentType|{webRequest.ContentType}");
                    Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|ContentLength|{webRequest.ContentLength}");
                }
                Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|AuthenticationLevel|{webRequest.AuthenticationLevel}");
                if (ssIntfHeader.Enabled)
                {
                    foreach (string header in webRequest.Headers.AllKeys)
                    {
                        // Authorization values are masked unless ssAutentificationEnabled is on.
                        if (header == "Authorization" && !ssAutentificationEnabled.Enabled)
                        {
                            Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Header|{header}=********************");
                        }
                        else
                        {
                            Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Header|{header}={webRequest.Headers[header].ToString()}");
                        }
                    }
                }
                // The full body is logged when unrestricted logging is on, the request content
                // type matches the text list (a null type counts as matching), or the body is at
                // most 124 KB (126,976 bytes); otherwise only its size is logged.
                if (ssInftContentNoRestrict.Enabled || c_textContentType.Contains(webRequest.ContentType ?? "") || data.Length <= 124 * 1024)
                {
                    Trace.WriteLineIf(data != null, $"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Data|{Encoding.UTF8.GetString(data)}");
                }
                else
                {
                    Trace.WriteLineIf(data != null, $"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Request|Data|{string.Format("({0:n3} kb hidden)", data.Length / 1024)}");
                }
            }

            WebResponse webResponse;
            try
            {
                // Starting asynchronously lets the wait below watch the cancellation token and the
                // response at the same time.
                var asyncResult = webRequest.BeginGetResponse(null, null);

                // WaitAny returns 0 for cancellation, 1 for a ready response, or WaitTimeout after
                // webRequest.Timeout milliseconds; e.g. with Timeout 30000 and no reply, the
                // request is aborted after 30 seconds.
                var index = WaitHandle.WaitAny(new[] { this.tokenSource.Token.WaitHandle, asyncResult.AsyncWaitHandle }, webRequest.Timeout);
                // The pending request is aborted before the timeout exception is thrown.
                if (index == WaitHandle.WaitTimeout)
                {
                    webRequest.Abort();
                    var message = $"Server '{baseUrl}' neposlal odpověď v nastaveném časovém limitu {webRequest.Timeout} ms.";
                    var innerException = new TimeoutException(message);
                    // This WebException has no Response, so the handler below only traces it and
                    // rethrows it.
                    throw new WebException("Server neodpověděl v časovém limitu.", innerException, WebExceptionStatus.Timeout, null);
                }

                // Checked even when the response also completed, so cancellation wins; the
                // OperationCanceledException this raises is not caught by the WebException
                // handler.
                if (this.tokenSource.IsCancellationRequested)
                {
                    webRequest.Abort();
                    this.tokenSource.Token.ThrowIfCancellationRequested();
                }

                // HTTP error statuses surface here as a WebException carrying the error response,
                // which the handler reads.
                webResponse = webRequest.EndGetResponse(asyncResult);
            }
            catch (WebException exception)
            {
                Trace.WriteLine($"WebException");
                Trace.WriteLine(exception.Message);
                Trace.WriteLine(exception.InnerException);
                // The error body is decoded as UTF-8, stored on an ICgmserverInvokerExtendedCore3
                // core so the caller can inspect it after catching, and traced; throw then
                // rethrows the original exception with its stack trace.
                if (exception.Response != null)
                {
                    var stream = exception.Response.GetResponseStream();
                    if (stream != null)
                    {
                        // Rewinding makes the copy start at the beginning of the body when the
                        // stream supports seeking.
                        if (stream.CanSeek)
                            stream.Position = 0;
                        using (var ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            string responseBody = (new UTF8Encoding(false)).GetString(ms.ToArray());
                            var cex3 = core as valvivex.lib.cgmserver.ICgmserverInvokerExtendedCore3;
                            if (cex3 != null)
                            {
                                cex3.WebExceptionResponseBody = responseBody;
                            }
                            Trace.WriteLine($"ERR MSG");
                            Trace.WriteLine(responseBody);

                        }
                    }
                }

                throw;
            }

            var contentType = "none";
            // Disposing the response releases its connection once the body has been copied into
            // memory.
            using (webResponse)
            {
                contentType = webResponse.ContentType;
                var responseStream = webResponse.GetResponseStream();
                if (responseStream != null)
                {
                    // The whole body is buffered, so a download occupies memory equal to its size.
                    using (var ms = new MemoryStream())
                    {
                        responseStream.CopyTo(ms);
                        responseStream.Flush();
                        output = ms.ToArray();
                    }
                }

                if (ssIntfContent.Enabled)
                {
                    // HttpWebRequest produces HTTP responses, so this cast gives access to the
                    // numeric status code.
                    HttpWebResponse rsp = (HttpWebResponse)webResponse;
                    Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Response|Status|{((int)rsp.StatusCode).ToString()}");
                    Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Response|Uri|{webResponse.ResponseUri}");
                    Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Response|ContentLength|{webResponse.ContentLength}");
                    foreach (string header in webResponse.Headers.AllKeys)
                    {
                        Trace.WriteLine($"[{ssIntf.DisplayName}]|InvokeWebPost|{DateTime.Now.ToString("o")}|Response|Header|{header}={webResponse.Headers[header].ToString()}");
                    }
                }
            }

            if (output.Length != 0)
            {
                // Response text is logged only for content types matching the text list, cut to
                // the first 5 KB with a marker; e.g. a 12,000-byte JSON reply logs its first 5,120
                // bytes.
                if (c_textContentType.Contains(contentType))
                {
                    Trace.WriteLineIf(ssIntfContent.Enabled, $"[{ssIntf.DisplayName}]|-InvokeWebPost|{DateTime.Now.ToString("o")}|Content|{(output.Length < 5 * 1024 ? Encoding.UTF8.GetString(output) : Encoding.UTF8.GetString(output, 0, 5 * 1024) + " ( zkráceno )")}");
                }
            }
            // The exit trace records the URL and the response size and is on by default.
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-InvokeWebPost|{DateTime.Now.ToString("o")}|{relativeUrl}|Content Length:{output.Length}");

            return output;
        }


        private void LogExceptionInTask(System.Threading.Tasks.Task task, string identification)
        {
            if (task.Exception != null)
            {
                Trace.WriteLine($"[{ssIntf.DisplayName}]|*InvokeWebPost.{identification}|{DateTime.Now.ToString("o")}|Exception|{task.Exception.Message}");
            }
        }



    }


}
