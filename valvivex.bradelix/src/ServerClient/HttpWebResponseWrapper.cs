/*
 * Copies an HTTP response into a detached, replayable form. Status, headers and metadata are
 * copied into properties, and the body is read fully into a byte array, either from a normal
 * WebResponse or from the response carried by a WebException. Content decodes those bytes, and
 * ResponseStream serves them from one cached MemoryStream rewound on each read. WebResponse wraps
 * them again as a MemoryWebResponse, which ResponseData and PlainTextHttpResponseHandler build on.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HttpWebResponseWrapper
    {
        public long ContentLength { get; private set; }
        public string ContentType { get; private set; } = "";
        public Uri ResponseUri { get; private set; }
        public WebHeaderCollection Headers { get; private set; }
        public virtual bool SupportsHeaders { get; private set; }
        public bool IsFromCache { get; private set; }
        public bool IsMutuallyAuthenticated { get; set; }
        public HttpStatusCode? StatusCode { get; private set; }
        public string Server { get; private set; }
        public Version ProtocolVersion { get; private set; }
        public string CharacterSet { get; private set; }
        public string ContentEncoding { get; private set; }
        public CookieCollection Cookies { get; private set; }
        public DateTime LastModified { get; private set; }
        public string Method { get; private set; }
        public string StatusDescripion { get; private set; }
        
        /// <summary>
        /// Starts empty rather than null, so Content and ResponseStream can test Length without a
        /// null check.
        /// </summary>
        byte[] _contentBytes = new byte[] { };
        public string Content
        {
            get
            {
                // The bytes are always decoded as UTF-8, whatever CharacterSet says.
                if (ContentBytes.Length == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return Encoding.UTF8.GetString(ContentBytes);
                }
            }
        }
        public byte[] ContentBytes { get => _contentBytes; private set => _contentBytes = value; }

        private MemoryStream _responseStream;

        public MemoryStream ResponseStream
        {
            get
            {
                // An empty body yields null here, which also makes the WebResponse getter return
                // null.
                if (ContentBytes.Length == 0)
                {
                    return null;
                }
                if (_responseStream == null)
                {
                    _responseStream = new MemoryStream(ContentBytes);
                }
                // Rewinding on every read lets callers read the same body again from the start.
                _responseStream.Position = 0;
                return _responseStream;
            }
        }

        public WebResponse WebResponse
        {
            get
            {
                // Each read builds a new MemoryWebResponse, but all of them use the one cached
                // stream, so closing any of them disposes the stream this wrapper hands out.
                return ResponseStream != null ? new MemoryWebResponse(this) : null;
            }
            set
            {
                // A null value clears the cached stream but leaves ContentBytes as they were.
                _responseStream = null;
                if (value != null)
                {
                    var stream = value.GetResponseStream();
                    _responseStream = new MemoryStream();
                    // The network stream is copied to its end, so the body is then available from
                    // ContentBytes; the cached stream is left at its end until ResponseStream
                    // rewinds it.
                    stream.CopyTo(_responseStream);
                    ContentBytes = _responseStream.ToArray();
                }
            }
        }

        public HttpWebResponseWrapper(WebResponse webResponse)
        {
            // The response must be an HttpWebResponse; any other WebResponse makes this cast throw
            // InvalidCastException.
            var httpResponse = (HttpWebResponse)webResponse;
            ContentLength = httpResponse.ContentLength;
            ContentType = httpResponse.ContentType;
            ResponseUri = httpResponse.ResponseUri;
            Headers = httpResponse.Headers;
            SupportsHeaders = httpResponse.SupportsHeaders;
            IsFromCache = httpResponse.IsFromCache;
            IsMutuallyAuthenticated = MutuallyAuthenticated(httpResponse);
            StatusCode = httpResponse.StatusCode;
            Server = httpResponse.Server;
            ProtocolVersion = httpResponse.ProtocolVersion;
            CharacterSet = httpResponse.CharacterSet;
            ContentEncoding = httpResponse.ContentEncoding;
            Cookies = httpResponse.Cookies;
            LastModified = httpResponse.LastModified;
            Method = httpResponse.Method;
            StatusDescripion = httpResponse.StatusDescription;
            // Assigned last, through the setter, which reads the whole body into memory.
            WebResponse = webResponse;
        }

        // Mono does not implement IsMutuallyAuthenticated and throws; the answer then counts as not mutually authenticated.
        private static bool MutuallyAuthenticated(HttpWebResponse response)
        {
            try { return response.IsMutuallyAuthenticated; }
            catch (NotImplementedException) { return false; }
        }

        public HttpWebResponseWrapper(WebException webException)
        {
            // Reads the error response attached to the exception, which must be an
            // HttpWebResponse.
            var httpResponse = (HttpWebResponse)webException.Response;
            ContentLength = httpResponse.ContentLength;
            ContentType = httpResponse.ContentType;
            ResponseUri = httpResponse.ResponseUri;
            Headers = httpResponse.Headers;
            SupportsHeaders = httpResponse.SupportsHeaders;
            IsFromCache = httpResponse.IsFromCache;
            IsMutuallyAuthenticated = MutuallyAuthenticated(httpResponse);
            StatusCode = httpResponse.StatusCode;
            Server = httpResponse.Server;
            ProtocolVersion = httpResponse.ProtocolVersion;
            CharacterSet = httpResponse.CharacterSet;
            ContentEncoding = httpResponse.ContentEncoding;
            Cookies = httpResponse.Cookies;
            LastModified = httpResponse.LastModified;
            Method = httpResponse.Method;
            StatusDescripion = httpResponse.StatusDescription;
            string responseFromServer = null;
            // The body is decoded as UTF-8 text and encoded back, so ContentBytes hold the UTF-8
            // form of that text rather than the raw bytes; for a UTF-8 body the two match.
            using (StreamReader reader = new StreamReader(webException.Response.GetResponseStream(), Encoding.UTF8))
            {
                responseFromServer = reader.ReadToEnd();
            }
            var bytesFromServer = Encoding.UTF8.GetBytes(responseFromServer);
            ContentBytes = bytesFromServer;
            _responseStream = new MemoryStream(bytesFromServer);
            _responseStream.Position = 0;
        }
    }
}
