/*
 * Turns an exception into a structured error report as JSON, XML or an IStream payload. Setting
 * Exception classifies it once: it gets a type name from ExceptionTypeConvert and, for
 * cancellation, timeout and web exceptions, an HTTP-like code, with the response URI kept as
 * Content. ToJson builds the report after OnUserMessageModify subscribers have seen the messages.
 * ToXml and ToIStream both go through ToJson. The serializers catch failures, log them to Trace
 * through the two switches, and fall back to a simpler result where they can.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using System.Xml;
using valvivex.lib;
using VALVIVEX.Tools.Converters;
using VALVIVEX.Tools.Helpers;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Exceptions
{
    [ComVisible(false)]
    public class ExceptionWriter : IExceptionWriter_v2, IExceptionWriter
    {
        /// <summary>
        /// Gates the ordinary log lines. The switch name is the lower-cased class name,
        /// "exceptionwriter", and it is on ("1") unless configuration turns it off.
        /// </summary>
        internal static BooleanSwitch ssIntf =
            new BooleanSwitch(typeof(ExceptionWriter).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ExceptionWriter)}",
                "1");
        /// <summary>
        /// Off by default ("0"). When on, ToJson adds the stack trace, and WriteLog(string,
        /// Exception) also logs calls that carry no exception.
        /// </summary>
        internal static BooleanSwitch ssIntfTrace =
            new BooleanSwitch($"{typeof(ExceptionWriter).Name.ToLowerInvariant()}_trace", 
                $"Protokoluje rozhraní {typeof(ExceptionWriter)}_trace","0");

        /// <summary>
        /// Cached code. Null means not yet known, which lets the ErrorCode getter retry the
        /// web-response lookup.
        /// </summary>
        private int? _errorCode;
        private Exception _Exception;
        public event EventHandler<ExceptionMessageEvent> OnUserMessageModify;

        public ExceptionWriter(Exception exception)
        {
            this.Exception = exception;
        }

        public ExceptionWriter(string exception) : this(new Exception(exception)) { }

        public ExceptionWriter(string exception, string innerException) : this(new Exception(exception, new Exception(innerException))) { }

        public void Dispose()
        {
            Exception = null;
        }

        public string ExceptionType { get; private set; }

        public int? ErrorCode
        {
            get
            {
                // Only a WebException triggers this lazy lookup. Other exceptions keep whatever
                // the Exception setter or the ErrorCode setter stored, which may be null.
                if (!_errorCode.HasValue && this.Exception!=null)
                {
                    WebException wx = Exception as WebException;
                    if (wx != null)
                    {
                        try {
                            // The cast throws when Response is not an HttpWebResponse, and the
                            // catch then falls back to parsing the message.
                            HttpWebResponse httpResponse = (HttpWebResponse)wx.Response;
                            _errorCode = httpResponse != null ?
                                (int)httpResponse.StatusCode :
                                TryGetErrorCode();
                            httpResponse = null;
                        } catch {
                            _errorCode = TryGetErrorCode();
                        }
                    }
                }

                return _errorCode;
            }
            set
            {
                // A web exception's code comes from its response or message and cannot be
                // overridden; the assignment is skipped without notice.
                if (Exception is WebException) return;
                this._errorCode = value;
            }
        }

        public Exception Exception
        {
            get { return _Exception; }
            // Setting null, as Dispose does, clears ExceptionType but leaves the cached code and
            // Content as they were.
            private set
            {
                _Exception = value;

                if (_Exception != null)
                {
                    ExceptionTypeConvert Convert = new ExceptionTypeConvert(_Exception);
                    this.ExceptionType = Convert.ExceptionType;

                    switch (value)
                    {
                        // Cancellation, including derived exception types, maps to 499 here, while
                        // TryGetErrorCode maps the same type to 599.
                        case OperationCanceledException oce:
                            this._errorCode = 499;
                            break;
                        case WebException wx:
                            {
                                if (wx.Response != null)
                                {
                                    // The response URI is kept as Content and later appears in the
                                    // JSON "content" property.
                                    this.Content = wx.Response.ResponseUri.OriginalString;

                                    HttpWebResponse httpResponse = wx.Response as HttpWebResponse;
                                    if (httpResponse != null)
                                    {
                                        this._errorCode = (int)httpResponse.StatusCode;
                                    }
                                }
                                else
                                {
                                    // Without a response, the code is derived from the message
                                    // text by TryGetErrorCode.
                                    this._errorCode = this.TryGetErrorCode();
                                }
                                break;
                            }
                        // A timeout maps to 408, the HTTP Request Timeout status.
                        case TimeoutException te:
                            this._errorCode = 408;
                            break;
                    }
                }
                else this.ExceptionType = null;
            }
        }

        public string Content { get; private set; }

        /// <summary>
        /// Writes the XML report to a COM stream. If that fails, the failure is logged and its own
        /// XML report is written to the same stream instead.
        /// </summary>
        public void ToIStream(IStream toStream)
        {
            Converter Data = new Converter();
            try
            {
                Data.ToIStream(toStream, this.ToXml().OuterXml);
            }
            catch (Exception ex)
            {
                WriteLog("*TOIStream()", ex);
                using (ExceptionWriter e = new ExceptionWriter(ex))
                    Data.ToIStream(toStream, e.ToXml().OuterXml);
            }
        }

        /// <summary>
        /// Returns an empty object when Exception is null, for example after Dispose, or when
        /// building throws; a throw is also logged.
        /// </summary>
        public JObject ToJson()
        {
            WriteLog(nameof(ToJson), "");

            JObject o = new JObject();

            try
            {
                // stávající chybu předáme uživateli k případné editaci
                string Message = Exception?.Message,
                       InnerMessage = Exception?.InnerException?.Message;
                int? code = this.ErrorCode;
                // The JSON below reads e.Message and e.InnerMessage, not the locals, so values
                // changed during the event are the ones written.
                ExceptionMessageEvent e = new ExceptionMessageEvent(ref Message, ref InnerMessage, ref code, this.Content);
                // Reading ErrorCode above may have run the lazy lookup; storing its result keeps
                // later reads consistent.
                this._errorCode = code;

                OnUserMessageModify?.Invoke(this, e);

                if (Exception != null)
                {
                    // The inner message chooses the shape of detail. A JSON array such as "[1,2]"
                    // becomes {"array":[1,2]}, a JSON object is parsed, XML is converted, and
                    // anything else, null included, is wrapped as {"message": ...}.
                    var detail = 
                        e?.InnerMessage?.IsJson()==true ? (e.InnerMessage.StartsWith("[") ?
                        new JObject(new JProperty("array", JArray.Parse(e.InnerMessage))) :
                        e.InnerMessage.ToJson()) :
                        e?.InnerMessage?.IsXml()==true ?
                        e.InnerMessage.XmlToJson() :
                        new JObject(new JProperty("message", e.InnerMessage));

                    o = new JObject(new JProperty("exception", this.ExceptionType))
                    {
                        new JProperty("message", e.Message),
                        new JProperty("detail", detail)
                    };

                    // The code is written as a string, for example "404", and is omitted when
                    // unknown.
                    o.AddIf(this.ErrorCode.HasValue,
                            new JProperty("code", this.ErrorCode.ToString()));

                    o.AddIf(ssIntfTrace.Enabled,
                            new JProperty("trace", this.Exception.StackTrace));

                    // Content is added in the first form that fits: parsed JSON, converted XML, or
                    // raw text only when it is shorter than 2048 characters. Longer plain text is
                    // dropped.
                    if (this.Content.IsNotNullOrEmpty())
                    {
                        o.AddIf(Content.IsJson(), 
                            new JProperty("content", Content.ToJson()));
                        o.AddIf(Content.IsXml(), 
                            new JProperty("content", Content.XmlToJson()));

                        if (!Content.IsXml() && !Content.IsJson() && Content.Length < 2048)
                            o.Add(new JProperty("content", Content));
                    }
                }
            }
            catch (Exception ex) {
                WriteLog("*ToJson", ex);
            }

            WriteLog(nameof(ToJson), "");

            return o;
        }

        public XmlDocument ToXml()
        {
            return this.ToXml("result");
        }

        /// <summary>
        /// Goes through ToJson, so OnUserMessageModify subscribers also shape the XML. rootname
        /// names the document element and is "result" by default.
        /// </summary>
        public XmlDocument ToXml(string rootname)
        {
            try
            {
                return this.ToJson().JsonToXml(rootname);
            }
            catch (Exception ex)
            {
                WriteLog("*ToXml()", ex);

                XmlDocument Result = new XmlDocument();
                // The fallback is the XML report of the conversion error itself, produced by a
                // separate ExceptionWriter.
                Result.LoadXml(
                    this.ToString(ex));
                return Result;
            }
        }

        /// <summary>
        /// Does not describe this instance: it builds the XML text for e with a separate writer,
        /// and returns null if that fails.
        /// </summary>
        public string ToString(Exception e)
        {
            string Result = null;
            try
            {
                using (ExceptionWriter ew = new ExceptionWriter(e))
                    Result = ew.ToXml().OuterXml;
            }
            catch (Exception ex)
            {
                WriteLog("*ToString()", ex);
            }
            return Result;
        }

        /// <summary>
        /// Returns 600 when nothing identifies the error and 601 when the lookup throws. Exception
        /// must be set, because its Message is read before the try block.
        /// </summary>
        public int TryGetErrorCode()
        {
            int ErrorCode = 600;
            string Error = this.Exception.Message;
            try
            {
                // Chyba je ve formátu "The remote server returned an error: ({HTTP}) [Txt]".
                // Zkušíme vytáhnout z textové části kód HTTP, kde tento nemusí existovat
                // - pokud zpráva neobsahuje kód, ponecháme kód 600 (nejistá chyba na serveru).
                string Expression = @"([^\d]|^)\d{3}([^\d]|$)";
                RegexOptions Options = RegexOptions.Multiline;

                // Takes the first three-digit number that stands alone in the message. For "The
                // remote server returned an error: (404) Not Found." the match is "(404)", the
                // parentheses are stripped, and 404 wins. A match such as ":404." fails to parse,
                // so the next match is tried.
                foreach (Match m in Regex.Matches(Error, Expression, Options))
                    if (Int32.TryParse(m.Value.Replace("(", "").Replace(")", ""), out int E)) { ErrorCode = E; break; }

                // The exception type decides only when no number was parsed.
                if (ErrorCode == 600) // nejistá chyba na serveru
                {
                    switch (Exception)
                    {
                        case OperationCanceledException oce: ErrorCode = 599; break;
                        case TimeoutException te: ErrorCode = 408; break;
                        case WebException wx:
                            {
                                this.Content = wx.Response?.ResponseUri?.OriginalString;
                                string text = this.Content ?? wx.Message;

                                // A response is assumed to be an HttpWebResponse; any other type
                                // makes the cast throw and gives 601. Without a response, the
                                // first text found in the URI or message picks 526, 502, 504 or
                                // 408; otherwise 600 stays.
                                if (wx.Response != null) ErrorCode = (int)((HttpWebResponse)wx.Response).StatusCode;
                                else if (text.Contains("SSL/TLS")) ErrorCode = 526;
                                else if (text.Contains("Bad Gateway")) ErrorCode = 502;
                                else if (text.Contains("Gateway Timeout")) ErrorCode = 504;
                                else if (text.Contains("Platnost operace vypršela.")) ErrorCode = 408;
                            }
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

        internal void WriteLog(string ident, Exception ex)
        {
            // Failures are always passed on, with ident prefixed by "*", so "*ToJson" is logged as
            // "**ToJson". Calls without an exception pass only while the trace switch is on.
            if (ex != null || ssIntfTrace.Enabled)
                this.WriteLog($"*{ident}", ex?.Message);
        }

        internal  void WriteLog(string ident, string message = "")
        {
            // Each line holds the switch name, a round-trip local timestamp, ident and message,
            // separated by "|". Lines are written only while the exceptionwriter switch is on.
            Trace.WriteLineIf(ssIntf.Enabled,
                $"[valvivex.tools.ExceptionWriter.{ssIntf.DisplayName}]|{DateTime.Now:o}|{ident}|{message}");
        }
    }
}
