/*
 * Turns an exception from a web call into a JSON error description. The constructor wraps the
 * exception in ResultWebException, which takes a numeric code from the HTTP status or from a
 * three-digit number in the message. If neither applies, the code falls back to 600 or 601. The
 * constructor then rewrites the code and message for not-found, not-modified, unauthorized and
 * connection failures. The first read of WebResponseBody parses and caches the error body and
 * replaces the last error message, so the point where it is first read shapes the result. toJson
 * then gathers all of this into one object.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using valvivex.clickbox.Tools;
using valvivex.clickbox.logger;
using System.Text.RegularExpressions;
using System.IO;

namespace valvivex.clickbox
{
    public class ResponseExceptionProcess : IDisposable
    {
        /// <summary>
        /// Cache of the parsed error body, so later reads return it without reading the response
        /// stream again.
        /// </summary>
        private dynamic _webResponseBody = null;
        private string uri { get; set; } = "";
        private Exception inner { get; set; }

        private WebException webException
        {
            get
            {
                if (inner is WebException)
                    return (WebException)inner;
                return null;
            }
        }

        private ResultWebException result { get; set; }

        public string serviceUri
        {
            get
            {
                string serviceUri = null;
                if (inner is WebException)
                {
                    if (((WebException)inner).Response != null)
                    {
                        serviceUri = ((WebException)inner).Response.ResponseUri.OriginalString;
                        if (serviceUri.LastIndexOf('/') > -1)
                            serviceUri = serviceUri.Substring(0, serviceUri.LastIndexOf('/'));
                    }
                    else
                        serviceUri = string.Format(uri, "");
                }

                return serviceUri;
            }
        }

        public string StackTrace
        {
            get
            {
                string StackTrace = null;
                if (!string.IsNullOrEmpty(inner.StackTrace))
                    StackTrace = inner.StackTrace?.ToString();
                return StackTrace;
            }
        }

        /// <summary>
        /// Returns null when there is no web response or the body cannot be read or parsed. On
        /// success it also sets result.LastErrorMessage to errorMessage, else error, else the raw
        /// text. That is why result must be assigned before this getter runs.
        /// </summary>
        public dynamic WebResponseBody
        {
            get
            {
                if (_webResponseBody != null)
                {
                    return _webResponseBody;
                }
                else if (webException != null)
                {
                    if (webException.Response != null)
                    {
                        string data = null;
                        try
                        {
                            data = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                            Logger.Info("ResponseBody", new LoggerParams("GetResponseStream", data));

                            _webResponseBody = JsonConvert.DeserializeObject(data);

                            result.LastErrorMessage = (string)_webResponseBody.errorMessage ?? (string)_webResponseBody.error ?? data;
                            return _webResponseBody;
                        }
                        catch
                        {
                            return null;
                        }
                    }
                    else
                        return null;
                }
                else
                    return null;

            }
        }

        public int ErrorCode
        {
            get
            {
                return result.ErrorCode;
            }
            set
            {
                result.ErrorCode = value;
            }
        }

        /// <summary>
        /// Checks are ordered, so ArgumentNullException is tested before its base
        /// ArgumentException; any other type reports "Exception".
        /// </summary>
        private string ExceptionType
        {
            get
            {
                string result = "Exception";
                if (inner is WebException)
                    result = "WebException";
                else if (inner is ApplicationException)
                    result = "ApplicationException";
                else if (inner is ArgumentNullException)
                    result = "ArgumentNullException";
                else if (inner is ArgumentException)
                    result = "ArgumentException";
                else if (inner is JsonException)
                    result = "JsonException";
                else if (inner is NullReferenceException)
                    result = "NullReferenceException";

                return result;
            }

        }

        public ResponseExceptionProcess(Exception exc, string uri)
        {
            inner = exc; this.uri = uri;
            result = new ResultWebException(exc);

            //fix errors
            if (result.ErrorCode == 404)     //Not Found Servis Offline
            {
                result.LastErrorMessage = string.Format("Služba na VALVIVEX Server '{0}' neodpovídá.", serviceUri);
            }else if (result.ErrorCode == 304 && WebResponseBody == null)
            {
                result.LastErrorMessage = "NOT MODIFIED";
            }else if (result.ErrorCode == 401 && WebResponseBody == null)
            {
                result.LastErrorMessage = "UNAUTHORIZED";
            }
            else if (exc.Message.Contains("Ke vzdálenému serveru se nelze připojit."))
            {
                result.ErrorCode = 404;
                result.LastErrorMessage = string.Format("VALVIVEX Server '{0}' není dostupný.", serviceUri);
            }

            // For a 404 this is the first read of the body. A JSON body replaces the server
            // message written above.
            if(WebResponseBody == null && result.ErrorCode >= 600)
            {
                result.LastErrorMessage = "GetResponseStreamException";
            }

            // A 404 whose message was replaced by the response body, and which no longer mentions
            // VALVIVEX, is reported as 406. This separates a service answering not-found from an
            // unreachable server.
            if (result.ErrorCode == 404 && !result.LastErrorMessage.Contains("VALVIVEX"))
                result.ErrorCode = 406;
        }

        public JObject toJson()
        {
            var json_text = new JObject(new JProperty("exception", ExceptionType),
                                        new JProperty("errorCode", result.ErrorCode.ToString()));
            // errorInnerText prefers the adjusted LastErrorMessage and uses the inner exception
            // text only when that is empty.
            if (!String.IsNullOrEmpty(result.ResponseUri))
                json_text.Add(new JProperty("responseUri", result.ResponseUri));
            if (!String.IsNullOrEmpty(result.ErrorMessage))
                json_text.Add(new JProperty("errorMessage", result.ErrorMessage));
            if (!String.IsNullOrEmpty(result.LastErrorMessage))
                json_text.Add("errorInnerText", result.LastErrorMessage);
            else if(!String.IsNullOrEmpty(result.InnerMessage))
                json_text.Add("errorInnerText", result.InnerMessage);
            // The trace is added only for codes of 600 and above, which are produced when no HTTP
            // status was available.
            if (!String.IsNullOrEmpty(StackTrace) && result.ErrorCode >= 600)
                json_text.Add(new JProperty("trace", StackTrace));

            return json_text;
        }

        public void Dispose()
        {
            if (result != null)
                result.Dispose();

            if (inner != null)
                inner = null;
        }
    }

    class ResultWebException :  IDisposable
    {
        private Exception inner { get; set; }
        private WebException webException
        {
            get
            {
                if (inner is WebException)
                    return (WebException)inner;
                return null;
            }
        }

        /// <summary>
        /// 600 means no HTTP status was obtained; 601 means parsing the message failed.
        /// </summary>
        public int ErrorCode { get; set; } = 600;

        public string LastErrorMessage { get; set; } = string.Empty;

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
                if (inner.InnerException == null)
                    return null;

                return inner.InnerException.ToString();
            }
        }

        public string ResponseUri
        {
            get
            {
                string result = null;
                if (inner is WebException)
                {
                    result = ((WebException)inner).Response?.ResponseUri.OriginalString;
                }
                return result;
            }
        }

        public ResultWebException(Exception exc)
        {
            inner = exc;
            TryGetErrorCodeByHttp();
        }


        /// <summary>
        /// With a null response the code stays at the default 600. If the response is not an
        /// HttpWebResponse, the cast throws and the code is taken from the message text instead.
        /// </summary>
        private int TryGetErrorCodeByHttp()
        {
            if (webException != null)
            {
                try
                {
                    HttpWebResponse exResponse = (HttpWebResponse)webException.Response;
                    if(exResponse != null)
                        ErrorCode = (int)exResponse.StatusCode;
                    exResponse = null;
                    
                }
                catch {
                    ErrorCode = TryGetErrorCode();
                }
            }
            else
            {
                ErrorCode = 600;
            }
            return ErrorCode;
        }



        private int TryGetErrorCode()
        {
            try
            {
                // The match includes one bounding non-digit character on each side. For a message
                // containing "(503)", the match is "(503)", stripping the parentheses gives 503,
                // and the loop stops at the first number that parses. Spaces around the digits are
                // accepted by int.TryParse. A match such as ":500," fails to parse and the search
                // moves on.
                string pattern = @"([^\d]|^)\d{3}([^\d]|$)";
                RegexOptions options = RegexOptions.Multiline;
                foreach (Match m in Regex.Matches(inner.Message, pattern, options))
                {
                    if (int.TryParse(m.Value.Replace("(", "").Replace(")", ""), out int val))
                    {
                        ErrorCode = val;
                        break;
                    }
                }
            }
            catch
            {
                ErrorCode = 601;
            }
            return ErrorCode;
        }


        public void Dispose()
        {
            inner = null;
        }
    }
}
