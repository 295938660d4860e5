/*
 * Holds an HTTP response's outcome: a nullable error code, content as text and bytes, content type
 * and headers. The raw WebResponse is write-only, and an exception can be converted into the
 * result.
 */
using valvivex.bradelix.ServerClient;
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Net;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IHttpResponseData : IDisposable
    {
        int? ErrorCode { get; set; }
        HttpWebResponseWrapper HttpWrapper { get; }
        string ContentType { get; }
        String Content { get; set; }
        byte[] ContentBytes { get; set; }

        NameValueCollection Headers { get; }
        WebResponse WebResponse { set; }
        void ExceptionToResult(Exception exception);
        void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper);
    }
}
