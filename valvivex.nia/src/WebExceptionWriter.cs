using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.nia
{
    /// <summary>
    /// Wraps a failed web call: the error code found by WebExceptionInfo and the body the server
    /// sent, parsed as JSON when the server sent JSON.
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class WebExceptionWriter : Exception, IExceptionWriter, IDisposable
    {
        private WebExceptionInfo exceptionInfo;

        /// <summary>
        /// The API method that was called.
        /// </summary>
        private string uri;

        public string WebResponseText { get; private set; }

        public JObject WebResponseJson { get; private set; }

        /// <summary>
        /// 600 when nothing better is known.
        /// </summary>
        public int ErrorCode => exceptionInfo == null ? 600 : exceptionInfo.ErrorCode;

        public WebExceptionWriter(Exception exc, string uri) : base(exc.Message, exc)
        {
            this.uri = uri;
            exceptionInfo = new WebExceptionInfo(exc);
            WebResponse response = (exc as WebException)?.Response;
            if (response == null) return;
            try
            {
                Stream stream = response.GetResponseStream();
                if (stream.CanSeek) stream.Position = 0;
                WebResponseText = new StreamReader(stream).ReadToEnd();
                if (response.ContentType != null && response.ContentType.StartsWith("application/json"))
                    WebResponseJson = JObject.Parse(WebResponseText);
            }
            catch
            {
                WebResponseJson = null;
            }
        }

        public void WriteHeaderToLog()
        {
            exceptionInfo.WriteHeaderToLog();
        }

        public JObject ToJson()
        {
            return new JObject(
                new JProperty("errorCode", ErrorCode.ToString()),
                new JProperty("errorMessage", Message),
                new JProperty("method", uri));
        }

        public extended.Xml ToXml()
        {
            return ExceptionBuilder.ToXml(this);
        }

        public void Dispose()
        {
            exceptionInfo?.Dispose();
        }
    }
}
