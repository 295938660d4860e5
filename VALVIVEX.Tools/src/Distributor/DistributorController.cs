/*
 * A COM-visible facade that takes a configuration as a JObject, an XML string or an IStream and
 * turns it into an IDistributorContract via DistributorServerManager. It then runs version listing
 * and file downloads through service objects built on that contract. One of the Init methods must
 * run first, because Core stays null until then and the services cannot work without it. Every
 * public operation first clears LastException, then catches failures and passes them to
 * ExceptionProcess. ExceptionProcess logs and swallows the error when ShowErrorRequested is true
 * and rethrows it when it is false. The asynchronous download service is created once and kept;
 * its events are re-raised with the controller as sender and unsubscribed in Dispose.
 */
namespace VALVIVEX.Tools.Distributor
{
    using VALVIVEX.Tools.Converters;
    using VALVIVEX.Tools.Helpers;
    using valvivex.lib;
    using valvivex.lib.Distributor;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Třída pro získání verzí a souborů z Distributora
    /// </summary>
    [Description("Třída zprostředkuje služby pro získání verzí a souborů z Distributora."), ComVisible(true)]
    [Guid("CA50B080-7B95-437A-8E54-93D53A468AEA")]
    internal class DistributorController : IDistributorClient_v1
    {
#pragma warning disable SCS0018, SCS0028, S4426, SCS0005
        /// <summary>
        /// Static and [ThreadStatic], so every controller on the same thread shares one slot. An
        /// exception recorded from a task-pool thread, such as during an async download, is not
        /// visible through LastException on the caller's thread.
        /// </summary>
        [ThreadStatic] private static Exception _lastException;

        /// <summary>
        /// Stays null until the first asynchronous download; Dispose uses that to decide whether
        /// there is anything to unsubscribe.
        /// </summary>
        private DistributorDownloadService _downloadServiceAsync;

        /// <summary>
        /// Událost vyvolaná po dokončení stahování souboru do lokální cesty.
        /// </summary>
        public event EventHandler<DownloadDistributorFileArgs> OnDownloadComplete;

        /// <summary>
        /// Událost vyvolaná po chybě při stahování souboru.
        /// </summary>
        public event EventHandler<DownloadDistributorFileArgs> OnDownloadFailed;
        public event EventHandler<ExceptionArgs> OnException;
        /// <summary>
        /// Poslední vyvolaná výjimka
        /// </summary>
        public Exception LastException
        {
            get => _lastException;
            // Null and DistributorException values are stored as they are and raise no event. Any
            // other exception is wrapped together with its file-aware stack trace, and OnException
            // is raised with a null sender.
            private set
            {
                _lastException = value;

                if (value is not null && !(value is DistributorException))
                {
                    _lastException = new DistributorException(value,
                        new System.Diagnostics.StackTrace(value, true));
                    OnException?.Invoke(null, new ExceptionArgs(_lastException));
                }
            }
        }

        /// <summary>
        /// True, pokud je Distributor disposován
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Služba pro stahování souborů.
        /// </summary>
        private DistributorDownloadService downloadServiceAsync
        {
            get
            {
                // Captures the Core and ShowErrorRequested values current at first use. A later
                // InitJson that replaces Core does not reach this cached service.
                if (_downloadServiceAsync is null)
                {
                    _downloadServiceAsync = new DistributorDownloadService(Core, ShowErrorRequested);
                    _downloadServiceAsync.OnDownloadFailed += OnDownloadFailed_DownloadServiceAsync;
                    _downloadServiceAsync.OnDownloadComplete += OnDownloadComplete_DownloadServiceAsync;
                    _downloadServiceAsync.OnException += OnExceptionEvent;
                }

                return _downloadServiceAsync;
            }
        }

        #region variables
        /// <summary>
        /// Set by InitJson; stays null if AllocationServer finds no matching server client.
        /// </summary>
        public IDistributorContract Core { get; set; }
        private JObject config { get; set; }
        #pragma warning restore SCS0018, SCS0028, S4426, SCS0005
        /// <summary>
        /// The default value "1" makes the switch enabled unless configuration turns it off, so the
        /// entry and exit traces below are written by default.
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf =
          new System.Diagnostics.BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(),
          $"Protokoluje rozhrani {typeof(DistributorController)}", "1");
        #endregion
        /// <summary>
        /// True: errors are logged through ValvivexContainer.LogException and the calls return
        /// normally. False: ExceptionProcess rethrows them to the caller.
        /// </summary>
        public bool ShowErrorRequested { get; set; } = true;

        public DistributorController()
        {
            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor|{DateTime.Now:o}");
        }

        /// <summary>
        /// DTOR ~DistributorController
        /// </summary>
        public void Dispose()
        {
            // Makes Dispose idempotent; a second call neither unsubscribes again nor writes a
            // second exit trace.
            if (Disposed)
                return;

            Disposed = true;
            if (_downloadServiceAsync is not null)
            {
                _downloadServiceAsync.OnDownloadFailed -= OnDownloadFailed_DownloadServiceAsync;
                _downloadServiceAsync.OnDownloadComplete -= OnDownloadComplete_DownloadServiceAsync;
                _downloadServiceAsync.OnException -= OnExceptionEvent;
                _downloadServiceAsync.Dispose();
            }
            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled,
                $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor|{DateTime.Now:o}");
        }

        /// <summary>
        /// Smaže poslední chybu
        /// </summary>
        public void ResetLastError()
        {
            LastException = null;
        }

        /// <summary>
        /// Inicializace JSON
        /// </summary>
        /// <param name="config">Konfigurační hodnoty.</param>
        [ComVisible(false)]
        public void InitJson(JObject config)
        {
            ResetLastError();

            try
            {
                // A null or empty object becomes an exception, which ExceptionProcess handles with
                // silent set to false, so it is either logged or rethrown.
                if (config is null || config.Count == 0)
                    throw new ArgumentNullException("Neplatná serverová konfigurace.",
                        new Exception("Chybí předaná serverová konfigurace nebo je prázdná."));

                this.config = config;
                // AllocationServerCore returns null instead of throwing when allocation fails, so
                // InitJson can finish without error while Core remains null.
                Core = DistributorServerManager.AllocationServerCore(this.config);
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "DistributorController.Init", false);
            }
        }

        /// <summary>
        /// Inicializovat s předanými konfiguračními hodnotami v typu STR.
        /// </summary>
        /// <param name="config">Konfigurační hodnoty.</param>
        public void InitStr(string config)
        {
            ResetLastError();

            try
            {
                // InitJson handles its own errors. When ShowErrorRequested is false, an error
                // rethrown from inside it lands in this catch and is processed a second time, so
                // it is traced again before being rethrown.
                InitJson(Helpers.StringHelpers.XmlToJson(config));
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "DistributorController.InitStr", false);
            }
        }

        /// <summary>
        /// Initialize per interface IStream
        /// </summary>
        /// <param name="config">Konfigurační hodnoty.</param>
        public void InitXml(IStream config)
        {
            ResetLastError();

            try
            {
                // Procedure
                var _iStream = new StreamAdaptor(config);
                // The adaptor reads the COM stream and converts its XML to JSON before the common
                // InitJson path.
                InitJson(_iStream.ToJson());
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "DistributorController.InitXml", false);
            }
        }

        /// <summary>
        /// Returns as soon as the work is queued. The outcome arrives only through
        /// OnDownloadComplete or OnDownloadFailed, and unzipping is always requested here.
        /// </summary>
        public void DownloadFileAsync(string repository, string version, string pathToSave, Guid? uuid = null)
        {
            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DonwloadFileAsync|{DateTime.Now:o}");

            ResetLastError();

            try
            {
                downloadServiceAsync.DownloadFileAsync(repository, version, pathToSave, true, uuid);
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "VALVIVEX.Tools.Distributor.DownloadFileAsync", false);
                // Returning early skips the exit trace, so a failed call leaves only the entry and
                // error lines in the log.
                return;
            }

            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DonwloadFileAsync|{DateTime.Now:o}");
        }

        public bool DownloadFile(string repository, string version, string pathToSave, bool unzip = true)
        {
            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DonwloadFile|{DateTime.Now:o}");

            var result = false;

            ResetLastError();

            try
            {
                // restart accept
                Core.ResponseAccept = "*/*";
                // A fresh service per call, disposed at the end of the try block. Only its
                // OnException is forwarded, so synchronous downloads raise neither
                // OnDownloadComplete nor OnDownloadFailed on the controller.
                using var _downloadServiceSync = new DistributorDownloadService(Core, ShowErrorRequested);
                _downloadServiceSync.OnException += OnExceptionEvent;
                // True only when the target file exists after the transfer; the service deletes
                // any earlier copy first, so a stale file cannot count as success.
                result = _downloadServiceSync.DownloadFile(repository, version, pathToSave, unzip);
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "VALVIVEX.Tools.Distributor.DownloadFile", false);
                return result;
            }

            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DonwloadFile|{DateTime.Now:o}");

            return result;
        }

        /// <summary>
        /// Returns an empty dictionary, not null, when the query fails and the error is swallowed.
        /// </summary>
        public Dictionary<Guid, IDistributorItem> ListOfVersion(string productCode, params IDistributorListOfVersionParam[] paramFilter)
        {
            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.ListOfVersion|{DateTime.Now:o}");

            ResetLastError();

            Dictionary<Guid, IDistributorItem> versionList = new();

            try
            {
                using var _distributorServer = new DistributorVersionService(Core, ShowErrorRequested);

                _distributorServer.OnException += OnExceptionEvent;
                versionList = _distributorServer.GetVersions(productCode, paramFilter);
            }
            catch (Exception exc)
            {
                ExceptionProcess(exc, "VALVIVEX.Tools.Distributor.ListOfVersion", false);
            }

            System.Diagnostics.Trace.WriteLineIf(
            ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.ListOfVersion|{DateTime.Now:o}");

            return versionList;
        }

        /// <summary>
        /// Zpracování chyby.
        /// </summary>
        /// <param name="exc">Exception</param>
        /// <param name="ident">Identifikátor funkce</param>
        /// <param name="silent">silent</param>
        private void ExceptionProcess(Exception exc, string ident, bool silent = true,
          string[] trackLines = null)
        {
            // Assigning LastException wraps the error and may raise OnException. The trace line
            // below uses WriteLine rather than WriteLineIf, so it is written even when the switch
            // is off.
            LastException = exc;
            System.Diagnostics.Trace.WriteLine(
#pragma warning disable S4487
                $"[{ssIntf.DisplayName}]|#{ident}|{DateTime.Now:o}|{exc.Message}|{exc.InnerException?.Message}");
#pragma warning restore S4487
            // With silent set to false, which every caller here passes, exactly one of the two
            // branches runs: log when ShowErrorRequested is true, throw when it is false.
            if (!silent && ShowErrorRequested)
            {
                ValvivexContainer.LogException(exc, ident, new System.Diagnostics.StackTrace(exc,true), trackLines);
            }

            if (!silent && !ShowErrorRequested)
            {
                // Throws the stored value, which is the DistributorException wrapper whenever the
                // original was not one already.
                throw LastException;
            }
        }

        private void OnDownloadComplete_DownloadServiceAsync(object sender, DownloadDistributorFileArgs e)
        {
            // Re-raises the service event with the controller as sender so subscribers never see
            // the internal service object.
            OnDownloadComplete?.Invoke(this, e);
        }

        private void OnDownloadFailed_DownloadServiceAsync(object sender, DownloadDistributorFileArgs e)
        {
            OnDownloadFailed?.Invoke(this, e);
        }

        private void OnExceptionEvent(object sender, ExceptionArgs e)
        {
            // Records the service's exception on the current thread and passes the event on with
            // the service as the original sender.
            LastException = e.Exception;
            OnException?.Invoke(sender, e);
        }
    }
}
