/*
 * Holds the result of one HTTP exchange, reading through to an HttpWebResponseWrapper unless
 * values were assigned directly. ErrorCode, Headers, Content and ContentBytes each prefer their
 * own field, then the wrapper, then a default. The wrapper comes from AssignHttpWebResponseWrapper
 * or from the WebResponse setter, which also buffers and logs the response.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using valvivex.bradelix.logger;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.ServerClient
{
    /// <summary>
    /// valvivex.core service response structure  (ver. 2.0)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResponseData : Interfaces.IHttpResponseData, IDisposable
    {

        #region Implementation of IDisposable
        public void Dispose()
        {
            _webResponse = null;
        }
        #endregion
        JObject json;
        public virtual void ExceptionToResult(Exception exception)
        {
            using (var ew = new ExceptionWriterWrapper(new Exception(exception.Message, new Exception(Content))))
            {
                json = ew.ToJson();
                // The result is stored as an explicit code: with no code set and a wrapper holding
                // 500 it becomes 500, and it no longer follows later changes to the wrapper.
                ErrorCode = _errorCode ?? (int?)(HttpWrapper?.StatusCode) ?? ew.ErrorCode ?? int.MinValue;
                json["code"] = ErrorCode;
                // Only Content is replaced; with a wrapper present, ContentBytes still returns the
                // wrapper's original bytes.
                Content = json.Root.ToString();
            }

        }
        private int? _errorCode = null;
        private NameValueCollection _headers;
        private string _content;
        private byte[] _contentBytes;
        private WebResponse _webResponse;

        /// <summary>
        /// Kod chyby
        /// </summary>
        public int? ErrorCode
        {
            // Setting null restores the fallback: a wrapper with status 404 then gives 404, and no
            // wrapper gives 0.
            get => _errorCode ?? (int?)(HttpWrapper?.StatusCode) ?? 0;
            set
            {
                _errorCode = value;
            }
        }

        /// <summary>
        /// Content Type dat
        /// </summary>
        public string ContentType
        {
            get => HttpWrapper?.ContentType;
        }

        /// <summary>
        /// hlavicky Response
        /// </summary>
        public NameValueCollection Headers { get => _headers ?? HttpWrapper?.Headers; set => _headers = value; }

        /// <summary>
        /// Obsah Response
        /// </summary>
        public string Content { get => _content ?? HttpWrapper?.Content; set => _content = value; }

        public HttpWebResponseWrapper HttpWrapper { get; private set; }

        public void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            HttpWrapper = httpWebResponseWrapper;
        }

        /// <summary>
        /// The fallback order is the assigned bytes, the wrapper's body, the bytes ConverterAdapter
        /// makes from Content, then an empty array.
        /// </summary>
        public byte[] ContentBytes { get => _contentBytes ?? HttpWrapper?.ContentBytes ?? Helpers.ConverterAdapter.ToBytes(Content) ?? new byte[] { }; set => _contentBytes = value; }

        public WebResponse WebResponse { get => _webResponse; set
            {
                // A null value clears HttpWrapper but leaves the earlier _webResponse in place.
                HttpWrapper = value != null ? new HttpWebResponseWrapper(value) : null;

                if (HttpWrapper != null)
                {
                    Logger.HttpResponse(HttpWrapper);
                    _webResponse = value;
                }
            }
        }
    }
}
