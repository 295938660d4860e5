/*
 * Copies the status, headers, cookies and other metadata of an HttpWebResponse into a plain object
 * and buffers the body as a byte array, so the response can be read many times after its network
 * stream is gone. One constructor takes a successful WebResponse and the other takes the response
 * carried by a WebException; both cast to HttpWebResponse without checking. ContentBytes is the
 * only store of the body: Content decodes it as UTF-8, ResponseStream serves it through one cached
 * MemoryStream that is rewound on each read, and the WebResponse property wraps that stream or,
 * when set, replaces the body.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.HttpSender
{
    [ComVisible(false)]
    public class HttpWebResponseWrapper
    {
        public long ContentLength { get; private set; }
        public Uri ResponseUri { get; private set; }
        public WebHeaderCollection Headers { get; private set; }
        public virtual bool SupportsHeaders { get; private set; }
        public bool IsFromCache { get; private set; }
        public bool IsMutuallyAuthenticated { get; set; }
        public HttpStatusCode? StatusCode { get; private set; }
        public string Server { get; private set; }
        public Version ProtocolVersion { get; private set; }
        public string CharacterSet { get; private set; }
        public string ContentType { get; private set; } = "";
        public string ContentEncoding { get; private set; }
        public CookieCollection Cookies { get; private set; }
        public DateTime LastModified { get; private set; }
        public string Method { get; private set; }
        public string StatusDescripion { get; private set; }
        /// <summary>
        /// Starts as an empty array so Content and ResponseStream can test Length without a null
        /// check. An empty body reads back as an empty string and a null stream.
        /// </summary>
        public byte[] ContentBytes { get; private set; } = new byte[0];
        public string Content
        {
            get
            {
                if (ContentBytes.Length == 0)
                    return string.Empty;

                return System.Text.Encoding.UTF8.GetString(ContentBytes);
            }
        }

        private MemoryStream _responseStream = null;
        /// <summary>
        /// Returns null for an empty body rather than an empty stream. Otherwise the same
        /// MemoryStream instance is reused and set back to position 0 on every get, so a reader
        /// that left it at the end still sees the whole body next time.
        /// </summary>
        public MemoryStream ResponseStream
        {
            get
            {
                if (ContentBytes.Length == 0)
                    return null;

                if (_responseStream == null)
                {
                    _responseStream = new MemoryStream(ContentBytes);
                }
                _responseStream.Position = 0;
                return _responseStream;
            }
        }

        public WebResponse WebResponse
        {
            get
            {
                // Builds a new WebResponseStream over this wrapper on each get, or returns null
                // when ContentBytes is empty, because ResponseStream is null then.
                if (ResponseStream != null)
                {
                    return new WebResponseStream(this);
                }
                return null;
            }

            set
            {
                // Setting drains the given response stream into a fresh MemoryStream and copies it
                // into ContentBytes. Assigning null only drops the cached stream and keeps the old
                // ContentBytes, so Content stays the same and ResponseStream rebuilds the stream
                // from those bytes.
                _responseStream = null;
                if (value != null)
                {
                    Stream stream = value.GetResponseStream();
                    _responseStream = new MemoryStream();
                    stream.CopyTo(_responseStream);
                    ContentBytes = _responseStream.ToArray();
                }
            }
        }

        public HttpWebResponseWrapper(WebResponse webResponse)
        {
            HttpWebResponse response = (HttpWebResponse)webResponse;
            ContentLength = response.ContentLength;
            ContentType = response.ContentType;

            ResponseUri = response.ResponseUri;
            Headers = response.Headers;
            SupportsHeaders = response.SupportsHeaders;
            IsFromCache = response.IsFromCache;
            IsMutuallyAuthenticated = response.IsMutuallyAuthenticated;

            StatusCode = response.StatusCode;
            Server = response.Server;
            ProtocolVersion = response.ProtocolVersion;
            CharacterSet = response.CharacterSet;
            ContentEncoding = response.ContentEncoding;
            Cookies = response.Cookies;
            LastModified = response.LastModified;

            Method = response.Method;
            StatusDescripion = response.StatusDescription;

            // Reads the whole body of the passed response here, so its stream is consumed by the
            // time the constructor returns.
            this.WebResponse = webResponse;
        }

        /// <summary>
        /// Used when the server answered with an error status. webException.Response must be a
        /// non-null HttpWebResponse, because it is cast and read directly.
        /// </summary>
        public HttpWebResponseWrapper(WebException webException)
        {
            HttpWebResponse response = (HttpWebResponse)webException.Response;
            ContentLength = response.ContentLength;
            ContentType = response.ContentType;

            ResponseUri = response.ResponseUri;
            Headers = response.Headers;
            SupportsHeaders = response.SupportsHeaders;
            IsFromCache = response.IsFromCache;
            IsMutuallyAuthenticated = response.IsMutuallyAuthenticated;

            StatusCode = response.StatusCode;
            Server = response.Server;
            ProtocolVersion = response.ProtocolVersion;
            CharacterSet = response.CharacterSet;
            ContentEncoding = response.ContentEncoding;
            Cookies = response.Cookies;
            LastModified = response.LastModified;

            Method = response.Method;
            StatusDescripion = response.StatusDescription;

            // The body is decoded as UTF-8 text and then re-encoded. Bytes that are not valid
            // UTF-8 therefore become replacement characters, and ContentBytes can differ from the
            // raw body.
            string content = null;
            using (StreamReader sr = new StreamReader(webException.Response.GetResponseStream(), System.Text.Encoding.UTF8))
            {
                content = sr.ReadToEnd();
            }
            byte[] contentBytes = System.Text.Encoding.UTF8.GetBytes(content);
            ContentBytes = contentBytes;

            // Creates the cached stream ahead of time at position 0, so the first ResponseStream
            // get reuses it. For an empty body that getter still returns null.
            _responseStream = new MemoryStream(contentBytes);
            _responseStream.Position = 0;
        }
    }
}
