/*
 * Presents a response already held in memory as a WebResponse. The constructor copies status,
 * headers, cookies and other metadata from an HttpWebResponseWrapper and keeps its MemoryStream,
 * which GetResponseStream hands out and Close disposes.
 */
using valvivex.bradelix.HttpSender;
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.bradelix;


[ComVisible(false)]
public class WebResponseStream : WebResponse
{
    private readonly MemoryStream _stream;
    public override Uri ResponseUri { get; }

    /// <summary>
    /// The empty collection set here is replaced by the wrapper's headers in the constructor.
    /// </summary>
    public override WebHeaderCollection Headers { get; } = new();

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

    public override string ContentType { get; set; }

    public WebResponseStream(HttpWebResponseWrapper httpWebResponseWrapper)
    {
        var stream = httpWebResponseWrapper.ResponseStream;
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));

        // Rewinding makes reads start at the first byte wherever the wrapper left the position.
        _stream.Position = 0;

        // The length comes from the buffered stream, not from any response header.
        this.ContentLength = stream.Length;
        this.ContentType = httpWebResponseWrapper.ContentType;
        this.Headers = httpWebResponseWrapper.Headers;
        this.ResponseUri = httpWebResponseWrapper.ResponseUri;
        this.StatusCode = httpWebResponseWrapper.StatusCode;
        this.IsMutuallyAuthenticated = httpWebResponseWrapper.IsMutuallyAuthenticated;
        this.IsFromCache = httpWebResponseWrapper.IsFromCache;
        this.SupportsHeaders = httpWebResponseWrapper.SupportsHeaders;
        this.Server = httpWebResponseWrapper.Server;
        this.ProtocolVersion = httpWebResponseWrapper.ProtocolVersion;
        this.CharacterSet = httpWebResponseWrapper.CharacterSet;
        this.ContentEncoding = httpWebResponseWrapper.ContentEncoding;
        this.StatusDescripion = httpWebResponseWrapper.StatusDescripion;
        this.Method = httpWebResponseWrapper.Method;
        this.Cookies = httpWebResponseWrapper.Cookies;
        this.LastModified = httpWebResponseWrapper.LastModified;
    }

    /// <summary>
    /// The same stream instance is returned on every call, rewound each time, so a second reader
    /// starts from the beginning. Once Close has disposed it, setting Position throws
    /// ObjectDisposedException.
    /// </summary>
    public override Stream GetResponseStream()
    {
        _stream.Position = 0;
        return _stream;
    }

    public override void Close()
    {
        _stream.Dispose();
    }
}
