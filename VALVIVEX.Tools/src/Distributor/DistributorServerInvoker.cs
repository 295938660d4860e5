/*
 * Lazily creates and caches the objects used to talk to the Distributor server for one contract.
 * The factories are resolved from a new ValvivexContainer on first access. The invokers built from
 * them receive the contract and are kept for the life of the instance, so the contract's settings
 * at first access are the ones they see. DistributorDownloadService uses DownloadServer from this
 * class for its transfers.
 */
namespace VALVIVEX.Tools.Distributor
{
    using valvivex.lib;
    using valvivex.lib.cgmserver;
    using valvivex.lib.Distributor;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Threading;

    #pragma warning disable SCS0018, SCS0028, S4426, SCS0005
    [Description("Třída zpřístupňuje služby komunikace s VALVIVEX Serverem přes pozdní vazbu."), ComVisible(false)]
    internal class DistributorServerInvoker : IDisposable
    {
        /// <summary>
        /// Set once by the constructor and cleared by Dispose. A property first accessed after
        /// Dispose passes null to its factory.
        /// </summary>
        private valvivex.lib.Distributor.IDistributorContract core;
        private ICgmserverInvokerFactory _serverInvokerFactory;
        private ICgmserverInvoker _serverInvoker;
        private ICgmserverDavInvoker _downloadServer;
        private IDownloadInvokerFactory _serverDownloaderFactory;

        #region variables
        /// <summary>
        /// Created with the instance and handed only to the v1 downloader.
        /// </summary>
        private CancellationTokenSource cancellationToken { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// late binding VALVIVEX ServerInvokerFactory
        /// </summary>
        public ICgmserverInvokerFactory ServerInvokerFactory =>
            _serverInvokerFactory ??= new ValvivexContainer().Resolve<ICgmserverInvokerFactory>();
        
        /// <summary>
        /// late binding VALVIVEX ServerInvoker
        /// </summary>
        public ICgmserverInvoker ServerInvoker =>
            _serverInvoker ??= ServerInvokerFactory.CreateCgmserverInvoker(ServerWithRecovery.Cgmserver, core);

        /// <summary>
        /// late binding VALVIVEX DistributorDownloadServer
        /// </summary>
        public ICgmserverDavInvoker DownloadServer
        {
            get
            {
                if (_downloadServer == null)
                {
                    core.ResponseAccept = "*/*";

                    // The switch tests the resolved downloader factory to pick the v1 branch when supported.
                    switch (serverDownloaderFactory)
                    {
                        // v1 factories receive an explicit POST method and the cancellation token
                        // source. Any other factory gets the two-argument creation call with the
                        // server kind and the contract only.
                        case IDownloadInvokerFactory_v1 _downloadServer_v1:
                            _downloadServer = _downloadServer_v1.CreateCgmserverDownloader(ServerWithRecovery.Cgmserver, core, HttpMethod.POST, cancellationToken);
                            break;

                        default:
                            _downloadServer = serverDownloaderFactory.CreateCgmserverDownloader(ServerWithRecovery.Cgmserver, core);
                            break;
                    }
                }

                return _downloadServer;
            }
        }

        /// <summary>
        /// late binding VALVIVEX _serverDownloaderFactory
        /// </summary>
        private IDownloadInvokerFactory serverDownloaderFactory
        {
            get
            {
                if (_serverDownloaderFactory is null)
                    _serverDownloaderFactory = new ValvivexContainer().Resolve<IDownloadInvokerFactory>();

                return _serverDownloaderFactory;
            }
        }
        #endregion variables
        public DistributorServerInvoker(valvivex.lib.Distributor.IDistributorContract core)
        {
            this.core = core;
        }

        public void Dispose()
        {
            // Only drops the contract reference; invokers already created stay cached.
            core = null;
        }
    }
    #pragma warning restore SCS0018, SCS0028, S4426, SCS0005
}
