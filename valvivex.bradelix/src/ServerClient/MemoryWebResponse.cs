/*
 * Presents a body already held in memory as a WebResponse, so code that expects a WebResponse can
 * read a response after its network stream is gone. It is built from an HttpWebResponseWrapper,
 * copying its metadata and taking its cached MemoryStream. Every GetResponseStream call hands back
 * that same stream, rewound to the start.
 */
using System;
using System.IO;
using System.Net;

namespace valvivex.bradelix.ServerClient
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MemoryWebResponse : WebResponse
    {
        private readonly MemoryStream _responseStream;
        public override Uri ResponseUri { get; }
        public override WebHeaderCollection Headers { get; } = new WebHeaderCollection();
        public override bool SupportsHeaders { get; }
        public override bool IsFromCache { get; }
        public override bool IsMutuallyAuthenticated { get; }
        public HttpStatusCode? StatusCode { get; private set; }
        public string Server { get; private set; }
        public Version ProtocolVersion { get; private set; }
        public string CharacterSet { get; private set; }
        public string ContentEncoding { get; private set; }
        public CookieCollection Cookies { get; private set; }
        public DateTime LastModified { get; private set; }
        public string Method { get; private set; }
        public string StatusDescripion { get; private set; }
        public override long ContentLength { get; set; }
        public override string ContentType { get; set; } = "";
        public MemoryWebResponse(HttpWebResponseWrapper httpWebResponseWrapper)
        {
            var stream = httpWebResponseWrapper.ResponseStream;
            // The wrapper returns no stream for an empty body, so building from such a wrapper
            // throws ArgumentNullException.
            _responseStream = stream ?? throw new ArgumentNullException("stream");
            _responseStream.Position = 0;
            // The length comes from the in-memory body, not from the Content-Length the server
            // sent.
            ContentLength = stream.Length;
            ContentType = httpWebResponseWrapper.ContentType;
            // Replaces the empty collection from the initializer with the wrapper's headers.
            Headers = httpWebResponseWrapper.Headers;
            ResponseUri = httpWebResponseWrapper.ResponseUri;
            StatusCode = httpWebResponseWrapper.StatusCode;
            IsMutuallyAuthenticated = httpWebResponseWrapper.IsMutuallyAuthenticated;
            IsFromCache = httpWebResponseWrapper.IsFromCache;
            SupportsHeaders = httpWebResponseWrapper.SupportsHeaders;
            Server = httpWebResponseWrapper.Server;
            ProtocolVersion = httpWebResponseWrapper.ProtocolVersion;
            CharacterSet = httpWebResponseWrapper.CharacterSet;
            ContentEncoding = httpWebResponseWrapper.ContentEncoding;
            StatusDescripion = httpWebResponseWrapper.StatusDescripion;
            Method = httpWebResponseWrapper.Method;
            Cookies = httpWebResponseWrapper.Cookies;
            LastModified = httpWebResponseWrapper.LastModified;
        }
        public override Stream GetResponseStream()
        {
            _responseStream.Position = 0;
            return _responseStream;
        }

        public override void Close()
        {
            // Disposes the stream taken from the wrapper, which the wrapper and any other
            // MemoryWebResponse built from it also use.
            _responseStream.Dispose();
            base.Close();
        }
    }
}
