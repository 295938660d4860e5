/*
 * Declares a second, flat invoker family: IServerInvokerFactory builds an IServerInvoker from an
 * IServerInvokerCore whose every setting is get/set, and the invoker reports request progress
 * through events. Each send and download call comes in a plain form and a UI form that takes an
 * IWaitFormFactory.
 */
using raldezo;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace valvivex.lib.cgmserver
{
    public interface IServerInvoker
    {
        /// <summary>
        /// Only OnBeginGetResponse and OnWebException carry dedicated argument types; the rest pass
        /// plain EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAfterEndGetResponse;
        event EventHandler<EventWebRequest> OnBeginGetResponse;
        event EventHandler<EventArgs> OnCancellation;
        event EventHandler<EventWebException> OnWebException;
        event EventHandler<EventArgs> OnException;
        event EventHandler<EventArgs> OnTimeoutExpired;

        string Send(int hwnd, string uri, string data);
        string SendUI(int hwnd, string uri, string data, IWaitFormFactory uiConfig);
        byte[] Send(int hwnd, string uri, byte[] data);
        byte[] SendUI(int hwnd, string uri, byte[] data, IWaitFormFactory uiConfig);

        /// <summary>
        /// Smazání souboru na file-serveru (CGMSERVER_DAV) A ve sdílené složce (Client-G2) nebo 
        /// Smazání souboru ve sdílené složce (Client-G2-standalone)
        /// </summary>
        /// <param name="hwnd">hwnd dav okna (dialogu)</param>
        /// <param name="uri">obdrzena v requestu u metody DownloadFile</param>
        void DeleteFile(int hwnd, string uri);

        /// <summary>
        /// Takes both request content and a target path while also returning the bytes.
        /// </summary>
        byte[] DownloadFile(int hwnd, string uri, string requestContent, string targetPath);
        byte[] DownloadFileUI(int hwnd, string uri, string requestContent, string targetPath, IWaitFormFactory uiConfig);
    }

    /// <summary>
    /// Not derived from the ICgmserverInvokerCore family; it declares its own flat list, including
    /// ResultCode, LastException and ResponseContent, all read-write.
    /// </summary>
    public interface IServerInvokerCore
    {
        int ResultCode { get; set; }
        Exception LastException { get; set; }
        string AisType { get; set; }
        string AisUrl { get; set; }
        string ServerName { get; set; }
        string ServerPort { get; set; }
        System.Collections.Generic.IDictionary<string, string> Headers { get; set; }
        string ContentType { get; set; }
        string ResponseAccept { get; set; }
        string BaseAuthorization { get; set; }
        string HttpMethod { get; set; }
        string ResponseContent { get; set; }
        int Timeout { get; set; }
        X509Certificate2 SslCertificate { get; set; }
        CancellationTokenSource CancellationTokenSource { get; set; }
    }

    public interface IServerInvokerFactory
    {
        /// <summary>
        /// Uses POST and no cancellation source when those arguments are omitted.
        /// </summary>
        IServerInvoker CreateServerInvoker(int hwnd, IServerInvokerCore input, HttpMethod requestMethod = HttpMethod.POST, System.Threading.CancellationTokenSource tokenSource = null);
    }
}
