/*
 * Picks an outgoing proxy from the "proxy" app setting and marks requests with an
 * X-VALVIVEX-ISPROXY header. It also holds per-request settings with an error code, and turns a
 * caught exception into an HTTP-like error code and a short message. WebExceptionInfo derives its
 * code once, in its constructor: the HTTP status of a WebException response when there is one,
 * otherwise a three-digit number found in the exception message, with 408 for a timeout message
 * and 601 or the default 600 as fallbacks. RequestSettings.ErrorCode prefers an explicitly
 * assigned code over the one carried by its DataReader.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using System.Configuration;

namespace valvivex.clickbox
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    static class ProxyHelper
    {
        /// <summary>
        /// Returns null for a direct connection or the system default proxy otherwise. A blank
        /// setting and "0" both mean no proxy, and any other value only switches the proxy on, so
        /// the setting's text is never used as an address. The header is added only when a request
        /// is passed, so a null request just reads the setting.
        /// </summary>
        public static IWebProxy IsProxy(WebRequest webRequest)
        {
            // kategorie:{procesy} proxy server
            string val = ConfigurationManager.AppSettings["proxy"];

            if (String.IsNullOrWhiteSpace(val))
            {
                if (webRequest != null)
                {
                    webRequest.Headers.Add("X-VALVIVEX-ISPROXY", false.ToString());
                }
            }
            else { 
                if ("0".Equals(val))
                {
                    if (webRequest != null)
                    {
                        webRequest.Headers.Add("X-VALVIVEX-ISPROXY", false.ToString());
                    }
                    return null;
                }

                if (webRequest != null)
                {
                    webRequest.Headers.Add("X-VALVIVEX-ISPROXY", true.ToString());
                }

                return WebRequest.DefaultWebProxy;
            }

            // Reached only for a blank or missing setting, after the false header.
            return null;
        }
    }

    /// <summary>
    /// Nastaveni Http komunikace (header, body)
    /// </summary>
    [System.ComponentModel.Description("Nastavení Http komunikace (header, body)")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class RequestSettings : IDisposable
    {
        string apiMethod { get; set; } = String.Empty;

        Nullable<int> _errorCode;

        public string ApiMethod
        {
            get
            {
                // Null, empty and whitespace-only values all throw, so ApiMethod must be set
                // before it is read.
                if (String.IsNullOrWhiteSpace(apiMethod))
                {
                    throw new ArgumentException("Argument {0} is null or empty.", "RequestSettings.ApiMethod");
                }

                return apiMethod;
            }
            set
            {
                apiMethod = value;
            }
        }

        /// <remarks>
        /// ErrorCode znaci, kde doslo k chybe.
        ///  HTTP
        ///  600 - WebException - HTTP.
        ///  601 - Exception - HTTP.
        ///  APPLICATION
        ///  602 - Exception - Aplikace.
        /// </remarks>
        public int ErrorCode
        {
            get
            {
                // An assigned code wins even when it is 0. Otherwise the reader's code is used,
                // and 0 when there is no reader.
                if (_errorCode != null)
                {
                    return _errorCode.Value;
                }

                if (DataReader != null)
                {
                    return DataReader.ErrorCode;
                }
                return 0;
            }
            set
            {
                _errorCode = value;
            }
        }

        public string LastErrorMessage { get; set; } = String.Empty;

        public IRequestWriter DataWriter { get; set; }

        /// <summary>
        /// A public field rather than a property; ErrorCode falls back to its ErrorCode.
        /// </summary>
        public Communication.IResponseObject DataReader;


        public RequestMethod RequestMethod { get; set; } = RequestMethod.POST;

        public void Dispose()
        {
        }
    }


    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    class WebExceptionInfo : IDisposable
    {
        public System.Exception inner
        {
            get;
            private set;
        }

        public string ErrorMessage
        {
            get
            {
                return this.inner.Message;
            }
        }

        public string InnerMessage
        {
            get
            {
                if (this.inner.InnerException == null)
                    return null;
                return this.inner.InnerException.ToString();
            }
        }

        /// <summary>
        /// TryGetErrorCode uses the value still being 600 to tell that no number was found in the
        /// message.
        /// </summary>
        public int ErrorCode { get; set; } = 600;

        public string LastErrorMessage { get; set; } = String.Empty;

        public WebExceptionInfo(Exception exc)
        {
            this.inner = exc;
            // The code is computed only here, so it reflects the exception passed to the
            // constructor.
            this.TryGetErrorCodeByHttp();
        }

        public void Dispose()
        {
            this.inner = null;
        }

        public void WriteHeaderToLog()
        {
            if (this.webException() != null)
            {
                // The response is cast to HttpWebResponse before logging.
                logger.Logger.HttpResponse((HttpWebResponse)this.webException().Response);
            }
        }

        public string ResponseUri()
        {
            string val = null;

            if (this.webException() != null && this.webException().Response != null)
            {
                string value = this.webException().Response.ResponseUri.OriginalString;
                int idx = value.LastIndexOf("?");
                if (idx > 0)
                {
                    value = value.Substring(0, idx);
                }
                val = value;
            }

            // With no response, the message text is used instead, also when inner is not a
            // WebException.
            if (val == null)
            {
                if (this.inner.InnerException != null)
                {
                    // Removes a fixed fragment from the inner message and keeps the rest; the Trim
                    // at the end clears leftover spaces.
                    val = this.inner.InnerException.Message.ToString().Replace("Nemohlo být vytvořeno žádné připojení, protože cílový počítač je aktivně odmítl", "");
                }
                else {
                    val = this.inner.Message;
                }
            }

            return val.Trim();
        }

        System.Net.WebException webException()
        {
            if (this.inner is System.Net.WebException)
                return (System.Net.WebException)this.inner;
            else
                return null;
        }

        int TryGetErrorCodeByHttp()
        {
            if (this.webException() != null)
            {
                try
                {
                    // The cast throws when the response is not an HTTP response, and the catch
                    // then falls back to parsing the message.
                    var resp = (HttpWebResponse)this.webException().Response;


                    if (resp != null)
                    {
                        this.ErrorCode = (int)resp.StatusCode;
                    }
                    else
                    {
                        this.ErrorCode = this.TryGetErrorCode();
                    }
                    resp = null;
                }
                catch
                {
                    this.ErrorCode = this.TryGetErrorCode();
                }
            }
            else
            {
                try
                {
                    this.ErrorCode = this.TryGetErrorCode();
                }
                catch
                {
                    this.ErrorCode = 600;
                }
            }

            return this.ErrorCode;
        }

        int TryGetErrorCode()
        {
            try
            {
                // The pattern matches three digits not adjacent to other digits, and the match
                // includes the neighbouring character. "error: (404) Not Found" gives "(404)",
                // which parses as 404 once the parentheses are removed. TryParse also accepts
                // surrounding whitespace, so " 404 " parses. Other neighbours, such as ":404",
                // fail, and the loop tries the next match. The first match that parses wins.
                const string pattern = @"([^\d]|^)\d{3}([^\d]|$)";
                var options = System.Text.RegularExpressions.RegexOptions.Multiline;

                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(this.inner.Message, pattern, options))
                {
                    if (Int32.TryParse(m.Value.Replace("(", "").Replace(")", ""), out Int32 statusCode))
                    {
                        this.ErrorCode = statusCode;
                        break;
                    }
                }
                // Runs only when no number was found, so a parsed code takes precedence over the
                // timeout text.
                if (this.ErrorCode == 600 && this.inner.Message.Contains("Platnost operace vypršela."))
                {
                    this.ErrorCode = 408; // timeout
                }
            }
            catch
            {
                // Any failure while matching, including a missing exception, gives 601.
                this.ErrorCode = 601;
            }

            return this.ErrorCode;
        }
    }
}
