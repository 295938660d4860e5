/*
 * Extracts an HTTP-style status code, response headers, response body and a trimmed response URI
 * from an exception. The constructor sets ErrorCode through TryGetErrorCodeByHttp, then reads the
 * body of a WebException that has a response. The code is the HTTP status when the response is an
 * HttpWebResponse. Otherwise it is the first three-digit number in the message, then a code from
 * known message texts; 600 means nothing was found and 601 that the scan threw.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Principal;
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using System.Resources;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Net.Sockets;
using System.Net.Security;
using System.Net.WebSockets;

namespace valvivex.isin
{
    [ComVisible(false), Guid("1373CEA3-21F7-4F3C-B583-0C65DE427019"), ClassInterface(ClassInterfaceType.None)]
    internal class WebExceptionInfo : IDisposable
    {
        // Disposing flag.
        public bool Disposing { get; private set; }

        public Exception inner { get; private set; }

        /// <summary>
        /// inner is cleared by Dispose, and this getter reads it without a check, so it throws
        /// afterwards.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return inner.Message; 
            }
        }
        public string InnerMessage
        {
            get
            {
                return inner.InnerException?.ToString();
            }
        }

        /// <summary>
        /// 600 is the no-code sentinel that TryGetErrorCode checks for before applying its
        /// message-text rules.
        /// </summary>
        public int ErrorCode { get; set; } = 600;
        public string LastErrorMessage { get; set; } = String.Empty;
        public string ExceptionContent { get; private set; }
        public WebHeaderCollection Headers { get; private set; }


        /// <summary>
        /// Keys are held weakly, so a cached body does not keep its response alive and goes away
        /// with it.
        /// </summary>
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<WebResponse, string> Bodies =
            new System.Runtime.CompilerServices.ConditionalWeakTable<WebResponse, string>();

        public WebExceptionInfo(Exception exc)
        {
            inner = exc;
            TryGetErrorCodeByHttp();
            if (exc is WebException webExc && webExc.Response != null)
            {
                // Rewinds the response stream before reading the body where it can seek. Under
                // Mono it cannot, so the body read first is kept per response for later readers.
                ExceptionContent = Bodies.GetValue(webExc.Response, response =>
                {
                    var stream = response.GetResponseStream();
                    if (stream.CanSeek) stream.Position = 0;
                    return new System.IO.StreamReader(stream).ReadToEnd();
                });
            }
        }
        //nepocitam ze budu v .net pouzivat konstruktor kde Finalni se zavola kdyz je null
        // Implement IDisposable.
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            inner = null;
        }
        public void WriteHeaderToLog()
        {
            WebException();
        }

        /// <summary>
        /// Strips the query string from the response URI, so "/orders?id=5" becomes "/orders"; a ?
        /// at index 0 is kept. Without a response it falls back to the inner exception's message
        /// with a fixed Czech text removed, or else to the exception's own message, trimmed. A
        /// non-WebException gives null.
        /// </summary>
        public string ResponseUri()
        {
            string result = null;
            WebException ex = WebException();
            if (ex != null && ex.Response != null)
            {
                string responseUri = ex.Response?.ResponseUri.OriginalString;
                int index = responseUri.LastIndexOf("?");
                if (index > 0)
                    responseUri = responseUri.Substring(0, index);

                result = responseUri;
            }
            return (result ?? (ex?.InnerException != null ? ex.InnerException?.Message.Replace("Nemohlo být vytvořeno žádné připojení, protože cílový počítač je aktivně odmítl", "") : ex?.Message))?.Trim();
        }

        private int TryGetErrorCodeByHttp()
        {
            if (WebException() != null)
            {
                try
                {
                    // A response that is not an HttpWebResponse makes the cast throw, and the
                    // catch falls back to scanning the message; a null response takes the same
                    // fallback without throwing.
                    HttpWebResponse resp = (HttpWebResponse)WebException().Response;
                    ErrorCode = resp != null ? (int)resp.StatusCode : TryGetErrorCode();
                    Headers = resp?.Headers;
                    resp = null;
                }
                catch
                {
                    ErrorCode = TryGetErrorCode();
                }
            }
            else
                try
                {
                    ErrorCode = TryGetErrorCode();
                }
                catch
                {
                    ErrorCode = 600;
                }

            return ErrorCode;
        }
        private int TryGetErrorCode()
        {
            try
            {
                // A match includes its boundary characters, so "(404)" parses to 404 once the
                // parentheses are removed, and int.TryParse accepts surrounding spaces. A boundary
                // such as a colon fails to parse, and the next match is tried. Multiline lets ^
                // and $ match at each line break.
                var resultRegex = Regex.Matches(inner.Message, @"([^\d]|^)\d{3}([^\d]|$)", RegexOptions.Multiline);
                foreach (var regex in resultRegex)
                    if (int.TryParse(((Match)regex).Value.Replace("(", "").Replace(")", ""), out int errorCodeRegex))
                    {
                        ErrorCode = errorCodeRegex;
                        break;
                    }

                // Runs only if no number was parsed; SSL/TLS is tested last, so it wins when a
                // message holds both texts.
                if (ErrorCode == 600)
                {
                    if (inner.Message.Contains("Platnost operace vypršela."))
                        ErrorCode = 408;

                    if (inner.Message.Contains("SSL/TLS"))
                        ErrorCode = 403;
                }
            }
            catch
            {
                // Any exception during the scan, such as one from a null inner, sets 601.
                ErrorCode = 601;
            }

            return ErrorCode;
        }
        private WebException WebException()
        {
            return inner as WebException;
        }
    }
}
