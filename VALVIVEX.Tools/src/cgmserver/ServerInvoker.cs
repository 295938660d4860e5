/*
 * Holds ServerInvoker, which declares request events and trace switches but whose transfer
 * operations all throw NotSupportedException, and DownloadInvokerFactory, which creates
 * CgmserverInvoker instances using GET by default or a method and cancellation source the caller
 * chooses.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Xml.XPath;
using valvivex.lib;
using valvivex.lib.cgmserver;
using System.Net.Cache;
using System.Windows.Forms;
using System.ServiceModel;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.cgmserver {
    public class ServerInvoker : IServerInvoker {

        /// <summary>
        /// Semicolon-separated list of MIME types that count as text content.
        /// </summary>
        private const string c_textContentType = "text/css;text/csv;text/html;text/javascript;text/plain;text/xml;application/javascript;application/json;application/xml;application/xhtml+xml;application/ld+json";

        private ICgmserverInvokerCore core;

        public event EventHandler<EventArgs> OnAfterEndGetResponse;
        public event EventHandler<EventWebRequest> OnBeginGetResponse;
        public event EventHandler<EventArgs> OnCancellation;
        public event EventHandler<EventWebException> OnWebException;
        public event EventHandler<EventArgs> OnException;
        public event EventHandler<EventArgs> OnTimeoutExpired;

        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        HttpMethod requestMethod = HttpMethod.GET;

        /// <summary>
        /// Implicitní konstruktor.
        /// </summary>
        public ServerInvoker() {
        }

        /// <summary>
        /// Every transfer operation in this class throws NotSupportedException.
        /// </summary>
        public void DeleteFile(int hwnd, string uri) {
            throw new NotSupportedException();
        }

        public byte[] DownloadFile(int hwnd, string uri, string requestContent, string targetPath) {
            throw new NotSupportedException();
        }

        public string Send(int hwnd, string uri, string data) {
            throw new NotSupportedException();
        }

        public byte[] Send(int hwnd, string uri, byte[] data) {
            throw new NotSupportedException();
        }

        public string SendUI(int hwnd, string uri, string data, IWaitFormFactory uiConfig) {
            throw new NotSupportedException();
        }

        public byte[] SendUI(int hwnd, string uri, byte[] data, IWaitFormFactory uiConfig) {
            throw new NotSupportedException();
        }

        public byte[] DownloadFileUI(int hwnd, string uri, string requestContent, string targetPath, IWaitFormFactory uiConfig) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Interface logging is on by default ("1"); content and header logging are off by default
        /// ("0").
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServerInvoker).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(ServerInvoker)), "1");
        private static BooleanSwitch ssIntfContent = new BooleanSwitch("httpcontent", "Protokoluje rozhraní HttpContent", "0");
        private static BooleanSwitch ssIntfHeader = new BooleanSwitch("httpheader", "Protokoluje rozhraní HttpHeader", "0");
        private static BooleanSwitch ssInftContentNoRestrict = new BooleanSwitch("", "Protokoluje rozhraní HttpContentNoRestrict", "0");

    }

    internal class DownloadInvokerFactory : IDownloadInvokerFactory_v1, IDownloadInvokerFactory {

        public ICgmserverDavInvoker CreateCgmserverDownloader(int hwnd, ICgmserverInvokerCore core) {
            // Uses GET and no cancellation source.
            return
                new CgmserverInvoker(hwnd, core, HttpMethod.GET, null)
                ?? throw new EntryPointNotFoundException();
        }

        /// <summary>
        /// A null tokenSource gives an invoker without cancellation.
        /// </summary>
        public ICgmserverDavInvoker CreateCgmserverDownloader(int hwnd, ICgmserverInvokerCore core, HttpMethod requestMethod, CancellationTokenSource tokenSource = null) {
            return
                new CgmserverInvoker(hwnd, core, requestMethod, tokenSource)
                ?? throw new EntryPointNotFoundException();
        }

        /// <summary>
        /// The factory holds no resources to release.
        /// </summary>
        public void Dispose() {
        }

    }
}
