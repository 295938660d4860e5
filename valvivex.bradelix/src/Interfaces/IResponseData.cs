/*
 * Disposable response holder with an optional error code, a content type, and the body as both
 * text and bytes. WebResponse can only be set, and HttpWrapper can only be read. Methods turn an
 * exception into the result and attach a wrapper.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using valvivex.bradelix.HttpSender;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IResponseData : IDisposable
    {
        Nullable<int> ErrorCode { get; set; }
        string ContentType { get; }
        string Content { get; set; }
        byte[] ContentBytes { get; set; }
        WebResponse WebResponse { set; }
        HttpWebResponseWrapper HttpWrapper { get; }
        void ExceptionToResult(Exception exception);
        void AssignHttpWebResponseWrapper(HttpWebResponseWrapper httpWebResponseWrapper);
    }
}
