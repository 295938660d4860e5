/*
 * Holds a response's error code and body and falls back to the attached HttpWebResponseWrapper for
 * any value that was not set explicitly. ExceptionToResult swaps the body for error JSON from
 * ExceptionWriter.
 */
using System;
using valvivex.bradelix.interfaces;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Runtime.InteropServices;
using valvivex.lib;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.HttpSender;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.Common.HttpSender.ResponseReaders
{
    /// <summary>
    ///     pomocna trida vracejici data z ResponseData
    /// </summary>
    [ComVisible(false)]
    public class ResponseData : IResponseData
    {
        private int? _errorCode;

        private string _content;

        private JObject json;

        public int? ErrorCode
        {
            get
            {
                // The explicit value comes first, then the HTTP status as an int, then 0. An unset
                // code with a 404 response gives 404, and an unset code without a wrapper gives 0.
                return _errorCode ?? (int?)HttpWrapper?.StatusCode ?? 0;
            }
            set
            {
                _errorCode = value;
            }
        }

        public string ContentType => HttpWrapper?.ContentType;

        public string Content
        {
            // An explicitly set body, even an empty string, hides the wrapper's content.
            get { return _content ?? HttpWrapper?.Content; }
            set { _content = value; }
        }

        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            HttpWrapper = httpWebResponseWrapper;
        }

        /// <summary>
        /// Wrapper bytes win over Content, so when a wrapper is attached the bytes still come from
        /// it after ExceptionToResult. With neither a wrapper nor content the result is an empty
        /// array, and assignment throws NotSupportedException.
        /// </summary>
        public byte[] ContentBytes { get => HttpWrapper?.ContentBytes ?? ConverterHelper.ToBytes(Content) ?? new byte[] { }; set => throw new NotSupportedException(); }

        private WebResponse _webResponse;
        public WebResponse WebResponse
        {
            get => _webResponse;
            set
            {
                // A null value clears HttpWrapper but leaves the stored response in place, while a
                // non-null value is logged and stored.
                HttpWrapper = value != null?new HttpWebResponseWrapper(value):null;
                if (HttpWrapper != null)
                {
                    Logger.HttpResponse(HttpWrapper, default);
                    _webResponse = value;
                }
            }
        }

        public void Dispose()
        {
            // Only drops the response reference; the wrapper stays attached.
            _webResponse = null;
        }

        public virtual void ExceptionToResult(Exception exception)
        {
            using (var ew = new ExceptionWriter(new Exception(exception.Message, new Exception(Content))))
            {
                // The result JSON is kept only in the private field, and callers see it through
                // Content.
                json = ew.ToJson();
                // An explicitly set code wins, then the writer's code, then the HTTP status, then
                // Int32.MinValue.
                ErrorCode = _errorCode ?? ew.ErrorCode ?? (int?)HttpWrapper?.StatusCode ?? int.MinValue;
                // The final code replaces any "code" the writer wrote.
                json["code"] = ErrorCode;
                Content = json.Root.ToString();
            }
        }
    }
}
