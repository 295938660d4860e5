/*
 * Contract for readers that take a `WebResponse`, fill `ResponseContent`, `ErrorCode` and a parsed
 * result, and turn exceptions into error results. Readers are disposable.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using valvivex.lib;
using Newtonsoft.Json.Linq;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IResponseReader : IDisposable
    {
        event EventHandler<ExceptionMessageEvent> OnExceptionMessage;
        int? ErrorCode { get; set; }
        string ContentType { get; }
        string ResponseContent { get; set; }

        WebResponse WebResponse { set; }

        void ParseJson(string jsonAsString);

        void ParseXml(string xmlAsString);

        void ExceptionToResult(Exception exception);
    }
}
