/*
 * Declares request contracts layered by version: invokers send a request by context path and
 * function name, factories build them from an ICgmserverInvokerCore, and numbered core interfaces
 * add settings step by step. A read-only interface may have a Set twin that redeclares the same
 * properties with new and a setter, so a class with one public read-write property satisfies both.
 */
using raldezo;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.lib.cgmserver
{
    public interface ICgmserverInvoker
    {
        /// <summary>
        /// Provede požadavek na server metodou POST
        /// </summary>
        /// <param name="hwnd">Handle okna odesílajícího požadavek, využívá se například pro dialogy</param>
        /// <param name="contextPath">relativní cesta k function např. CGMSERVER3/BinLoader</param>
        /// <param name="function">název metody, např. TokenService.checkValidity</param>
        /// <param name="data">data, zatím pointer na vstupní data ve skriptech</param>
        /// <returns>výstup metody, skripty raw data</returns>
        string Invoke(int hwnd, string contextPath, string function, string data);
    }

    public interface ICgmserverInvoker_v2 : ICgmserverInvoker
    {
        /// <summary>
        /// Byte-array overload of Invoke for binary payloads; the string overload stays available
        /// through the base interface.
        /// </summary>
        byte[] Invoke(int hwnd, string contextPath, string function, byte[] data);
    }

    public interface ICgmserverInvokerFactory
    {
        ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore input);
    }

    public interface ICgmserverInvokerFactory2 : ICgmserverInvokerFactory
    {
        /// <summary>
        /// Adds the HTTP method and an optional cancellation source; tokenSource is null when
        /// omitted.
        /// </summary>
        ICgmserverInvoker CreateCgmserverInvoker(int hwnd, ICgmserverInvokerCore input, HttpMethod requestMethod, System.Threading.CancellationTokenSource tokenSource = null);
    }

    /// <summary>
    /// Combines the base core with login info and server name and port, and adds read-only AIS type
    /// and URL.
    /// </summary>
    public interface ICgmserverInvokerCore2 : ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        string AisType { get; }
        string AisUrl { get; }
    }

    public interface ICgmserverInvokerCore2Set : ICgmserverInvokerCore2, ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        new string AisType { get; set; }
        new string AisUrl { get; set; }
    }

    /// <summary>
    /// Adds request headers, content type and response accept type, all read-only here.
    /// </summary>
    public interface ICgmserverInvokerCore3 : ICgmserverInvokerCore2, ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        System.Collections.Generic.IDictionary<string, string> Headers { get; }
        string ContentType { get; }
        string ResponseAccept { get; }
    }

    public interface ICgmserverInvokerCore3Set : ICgmserverInvokerCore2Set, ICgmserverInvokerCore2, ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        new System.Collections.Generic.IDictionary<string, string> Headers { get; set; }
        new string ContentType { get; set; }
        new string ResponseAccept { get; set; }
    }

    /// <summary>
    /// Only ResponseAccept gains a setter here; Headers and ContentType stay read-only.
    /// </summary>
    public interface ICgmserverInvokerCore4 : ICgmserverInvokerCore3, ICgmserverInvokerCore2, ICgmserverInvokerCore, service.ILoginInfo, service.ILoginInfoGlobal, IGlobalApplicationConfiguration
    {
        new string ResponseAccept { get; set; }
    }



    /// <summary>
    /// The ExtendedCore interfaces stand apart from the core chain, each adding a small group of
    /// settings, and IServerCoreService inherits them or their Set twins alongside the core
    /// interfaces.
    /// </summary>
    public interface ICgmserverInvokerExtendedCore1
    {
        string BaseAuthorization { get; }
    }

    public interface ICgmserverInvokerExtendedCore1Set : ICgmserverInvokerExtendedCore1
    {
        new string BaseAuthorization { get; set; }
    }


    public interface ICgmserverInvokerExtendedCore2
    {
        string HttpMethod { get; }
    }
    public interface ICgmserverInvokerExtendedCore2Set : ICgmserverInvokerExtendedCore2
    {
        new string HttpMethod { get; set; }
    }

    public interface ICgmserverInvokerExtendedCore3
    {
        /// <summary>
        /// This one has no read-only and Set split; the response body property is read-write from
        /// the start.
        /// </summary>
        string WebExceptionResponseBody { get; set; }
    }

    public interface ICgmserverInvokerExtendedCore4
    {
        int Timeout { get; }
    }
    /// <summary>
    /// Does not extend ICgmserverInvokerExtendedCore4, so it declares Timeout on its own;
    /// IServerCoreService inherits this one and redeclares Timeout again.
    /// </summary>
    public interface ICgmserverInvokerExtendedCore4Set
    {
        new int Timeout { get; set; }
    }

    public interface ICgmserverInvokerExtendedCore5
    {
        /// <summary>
        /// Certifikat pro ssl komunikaci se serverem
        /// </summary>
        System.Security.Cryptography.X509Certificates.X509Certificate2 SslCertificate { get; set; }
    }

    /// <summary>
    /// Groups the cancellation source with the server address parts: path, schema and a read-only
    /// absolute URI.
    /// </summary>
    public interface ICgmserverInvokerExtendedCore6
    {
        System.Threading.CancellationTokenSource CancellationTokenSource { get; set; }

        string ServerPath { get; set; }
        new string AbsoluteUri { get; }
        string ServerSchema { get; set; }
    }

    /// <summary>
    /// protokol pro retult sign
    /// </summary>
    public interface ICgmserverInvokerExtendedCore7
    {
        System.Security.Cryptography.X509Certificates.X509Certificate2 SignCertificate { get; set; }
    }

}
