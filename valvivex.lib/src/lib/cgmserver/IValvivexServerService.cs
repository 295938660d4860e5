/*
 * Declares download-side contracts: factories build an ICgmserverDavInvoker from the base
 * ICgmserverInvokerCore to delete or download files by context path and relative URL, and the
 * HttpMethod enum names the request verbs.
 */
using valvivex.lib.service;
using System.Net.Security;

namespace valvivex.lib.cgmserver
{
    public interface ICgmserverDavInvoker
    {
        void DeleteFile(int hwnd, string contextPath, string relUrl);
        void DownloadFile(int hwnd, string contextPath, string relUrl, string outputPath);
    } 

    public interface ICgmserverDavInvoker_v2 : ICgmserverDavInvoker
    {
        /// <summary>
        /// Overload that also takes content before the output path.
        /// </summary>
        void DownloadFile(int hwnd, string contextPath, string relUrl, string content, string outputPath);
    }

    public enum HttpMethod
    {
        /// <summary>
        /// NONE and Default come last, not first, so an unset HttpMethod field defaults to GET.
        /// </summary>
        GET, POST, PUT, PATCH, DELETE, NONE, Default
    }

    public interface IDownloadInvokerFactory
    {
        ICgmserverDavInvoker CreateCgmserverDownloader(int hwnd, ICgmserverInvokerCore core);
    }

    public interface IDownloadInvokerFactory_v1 : IDownloadInvokerFactory
    {
        /// <summary>
        /// Optional tokenSource is null when omitted; the method argument has no default here,
        /// unlike IServerInvokerFactory, whose default is POST.
        /// </summary>
        ICgmserverDavInvoker CreateCgmserverDownloader(int hwnd, ICgmserverInvokerCore core, HttpMethod requestMethod, System.Threading.CancellationTokenSource tokenSource = null);
    }

}
