/*
 * Keeps the response body as a plain string that ToString returns, with OriginalContent holding
 * the same text. ExceptionToResult replaces the message with the text rendered by the exception
 * writer and records its ErrorCode. Parse does nothing, and Dispose only logs.
 */
using valvivex.isin.logger;
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    /// <summary>
    /// Objekt predstavujici response
    /// </summary>
    [ComVisible(false), Guid("3CB74090-9F1E-433E-8552-1D57D8B3D9DB")]
    public class ResponsePlainText : IResponse
    {
        /// <summary>
        /// Null until either a response or an exception has been supplied, so ToString can return
        /// null.
        /// </summary>
        private string message;
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ResponsePlainText).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ResponsePlainText)}", "1");

        public int ErrorCode { get; private set; }

        public string OriginalContent { get; private set; }

        public string ContentType => "text/plain";

        public WebResponse webResponse
        {
            set
            {
                // A null response is ignored, leaving message and OriginalContent as they were.
                if (value != null)
                {
                    message = Logger.HttpResponse(value);
                    OriginalContent = message;
                }
            }
        }

        public ResponsePlainText()
        {
            Logger.Method(ssIntf);
        }

        public void Dispose()
        {
            // Dispose clears no state and has no guard, so repeated calls just log again.
            Logger.Result(ssIntf);
        }

        public override string ToString()
        {
            return message;
        }

        /// <summary>
        /// Preda vyjimku do naseho objektu
        /// </summary>
        /// <param name="exception">pozadovana exception</param>
        public void ExceptionToResult(Exception exception)
        {
            if (exception is WebExceptionWriter webExceptionWriter)
            {
                // OriginalContent is left untouched on error, so it may still hold an earlier body
                // or null while message holds the error text.
                message = webExceptionWriter.ToString();
                ErrorCode = webExceptionWriter.ErrorCode;
            }
            else
            {
                using (ExceptionWriter writer = new ExceptionWriter(exception))
                {
                    message = writer.ToString();
                    ErrorCode = writer.ErrorCode;
                }
            }
        }

        /// <summary>
        /// nepouzito, pouze kvuli dedeni.
        /// </summary>
        /// <param name="jsonAsString"></param>
        public void Parse(string jsonAsString)
        {
        }
    }
}
