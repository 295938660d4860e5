/*
 * Wraps a caught exception and derives from it an HTTP-like error code, the response headers and
 * body, and a short endpoint description for logging. The constructor does all the work. It takes
 * the status code from a WebException's HTTP response when there is one, otherwise scans the
 * exception message for a three-digit number, and falls back to 600. When the exception carries a
 * response, its body is read into ExceptionContent once, at construction.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Common
{
    /// <inheritdoc />
    [ComVisibleAttribute(false)]
    [ClassInterfaceAttribute(ClassInterfaceType.None), System.Runtime.InteropServices.GuidAttribute("229F22AA-62EA-40C2-873B-DB0DA0ED3FAF")]
    internal class WebExceptionInfo : IDisposable
    {
        /// <summary>
        /// Default code when nothing better is found; 601 marks a failure while scanning the
        /// message.
        /// </summary>
        private const int c_unknownError = 600;
        private const int c_parseError = 601;

        public bool Disposing { get; private set; } = false;
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            inner = null;
        }


        public Exception inner { get; private set; }

        public string ErrorMessage => inner.Message;
        public string InnerMessage => inner.InnerException?.ToString();
        public string ExceptionContent { get; private set; }
        public WebHeaderCollection Headers { get; private set; }

        public int ErrorCode { get; set; } = c_unknownError;
        public string LastErrorMessage { get; set; } = string.Empty;

        public WebExceptionInfo(Exception exc)
        {
            inner = exc;
            TryGetErrorCodeByHttp();

            if (exc is WebException webException && webException.Response != null)
            {
                // Rewinds the response stream because it may already have been read. This is done
                // only when the stream is seekable.
                if (webException.Response.GetResponseStream().CanSeek) webException.Response.GetResponseStream().Position = 0;
                ExceptionContent = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
            }
        }

        //Ruční volání metody v rámci dynamického exec na Delphi závisejí na tom, jaké verze Indy je použita. Nejfunkčnější je tak, když právě pro tento režim
        //se na Delphi zavolá metoda asi takto: cgmcsezrelease.CallMethod('WebExceptionInfo.WriteHeaderToLog',['35']);
        public void WriteHeaderToLog() => WebException();

        // Delphi call: cgmcsezrelease.CallMethod('WebExceptionInfo.ResponseUri', []);
        public string ResponseUri()
        {
            string responseUri = null;
            var temp = WebException();

            if (temp != null && temp.Response != null)
            {
                var uri = temp.Response?.ResponseUri.OriginalString;
                int index = uri.LastIndexOf("?");
                if (index > 0) uri = uri.Substring(0, index);
                responseUri = uri;
            }
            if (responseUri == null)
            {
                // Without a response, the inner exception message is used with the localized
                // connection-refused phrase removed, or else the exception's own message; an
                // exception that is not a WebException gives null.
                responseUri = temp?.InnerException != null ? temp.InnerException?.Message.Replace("Nemohlo být vytvořeno žádné připojení, protože cílový počítač je aktivně odmítl", "")
                            : temp != null ? temp.Message : null;
            }
            return responseUri?.Trim();
        }

        private int TryGetErrorCodeByHttp()
        {
            if (WebException() != null)
            {
                try
                {
                    // A response that is not an HttpWebResponse makes the cast throw, and the
                    // catch falls back to scanning the message.
                    var response = (HttpWebResponse)WebException().Response;
                    ErrorCode = response != null ? (int)response.StatusCode : TryGetErrorCode();
                    // Headers are filled only from an HTTP response; in every other case they stay
                    // null.
                    Headers = response != null ? response.Headers : null;
                    response = null;
                }
                catch
                {
                    ErrorCode = TryGetErrorCode();
                }
            }
            else
            {
                try
                {
                    ErrorCode = TryGetErrorCode();
                }
                catch
                {
                    ErrorCode = c_unknownError;
                }
            }
            return ErrorCode;
        }

        private int TryGetErrorCode()
        {
            try
            {
                // Matches a three-digit number not joined to other digits, together with one
                // neighbouring character. For "(404) Not Found" the match is "(404)", the
                // parentheses are stripped and 404 is taken; a match like "a404b" fails TryParse
                // and the next match is tried.
                var matches = Regex.Matches(inner.Message, @"([^\d]|^)\d{3}([^\d]|$)", RegexOptions.Multiline);
                foreach (Match mch in matches)
                {
                    if (int.TryParse(mch.Value.Replace("(", "").Replace(")", ""), out int code))
                    {
                        ErrorCode = code;
                        break;
                    }
                }
                // The text checks apply only when no code was parsed; the TLS check runs second,
                // so a message containing both phrases ends as 403 rather than 408.
                if (ErrorCode == c_unknownError)
                {
                    if (inner.Message.Contains("Platnost operace vypršela."))
                    {
                        ErrorCode = (int)HttpStatusCode.RequestTimeout;
                    }
                    if (inner.Message.Contains("SSL/TLS"))
                    {
                        ErrorCode = (int)HttpStatusCode.Forbidden;
                    }
                }

            }
            catch
            {
                ErrorCode = c_parseError;
            }
            return ErrorCode;
        }

        private WebException WebException()
        {
            if (inner is WebException we) return we;
            return null;
        }
    }
}
