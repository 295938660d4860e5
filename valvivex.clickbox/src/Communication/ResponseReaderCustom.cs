/*
 * Holds the shared state of the response readers: the HTTP status, the response body buffered in
 * memory, a JSON result and an error code. Assigning webResponse captures status and body,
 * ExceptionToResult turns an exception into the JSON result and error code, and derived readers
 * decode the body into json.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using valvivex.clickbox.logger;
using Newtonsoft.Json.Linq;

namespace valvivex.clickbox.Communication
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ResponseReaderCustom : IResponseObject, IDisposable
    {
        public int ErrorCode { get; set; }

        public string Accept { get; set; }
        /// <summary>
        /// False for a missing stream as well as an empty one, since the null-propagated comparison
        /// is false.
        /// </summary>
        public bool IsWebResponse => (_webResponseStream?.Length > 0);
        public HttpStatusCode ResponseStatusCode { get; private set; }

        protected MemoryStream _webResponseStream { get; set; }

        public bool ResponseDataLogging { get; set; }

        /// <summary>
        /// Write-only; responses that are not HttpWebResponse are ignored, and a failure while
        /// buffering is stored as the result instead of being thrown.
        /// </summary>
        public WebResponse webResponse
        {
            set
            {
                try
                {
                    if (value != null)
                    {
                        var httpWebResponse = value as HttpWebResponse;
                        if (httpWebResponse != null)
                        {
                            ResponseStatusCode = httpWebResponse.StatusCode;
                            _webResponseStream = Logger.HttpResponseBinary(value, ResponseDataLogging);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                    ExceptionToResult(ex);
                }
            }
        }

        public void ExceptionToResult(Exception exception)
        {
            try
            {
                // A WebExceptionWriter supplies its own JSON and error code; any other exception
                // is wrapped in an ExceptionWriter to get the same two values.
                var webExceptionWriter = exception as WebExceptionWriter;
                if (webExceptionWriter != null)
                {
                    Logger.Info(new LoggerParams("ExceptionToResult", "WebExceptionWriter"));
                    json = webExceptionWriter.ToJson();
                    Logger.Info(new LoggerParams("ExceptionToResult.json", json?.ToString()), new LoggerParams("ExceptionToResult.ErrorCode", webExceptionWriter?.ErrorCode));
                    ErrorCode = webExceptionWriter.ErrorCode;
                }
                else
                {
                    using (ExceptionWriter w = new ExceptionWriter(exception))
                    {
                        json = w.ToJson();
                        ErrorCode = w.ErrorCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so nothing propagates to the caller.
                Logger.Exception(ex, true);
            }
        }

        public void Dispose()
        {
            _webResponseStream?.Close();
            json?.RemoveAll();
            json = null;
        }

        /// <summary>
        /// Starts as an empty object rather than null, so readers without a body return an empty
        /// result.
        /// </summary>
        protected JObject json { get; set; } = new JObject();
    }
}
