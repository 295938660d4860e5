/*
 * Downloads one resource version from the Distributor server to a local path and optionally
 * unpacks it when it is a zip archive. The constructor needs a contract; from it the service
 * builds a DistributorServerInvoker, whose DownloadServer performs the transfer. GoDownloadFile
 * does the actual work for both the synchronous DownloadFile and DownloadFileAsync, which runs it
 * on a pool task. Results come back as a return value and through OnDownloadComplete or
 * OnDownloadFailed. Errors go through ExceptionProcess, which logs or rethrows depending on
 * showErrorRequested. Dispose only sets a flag that makes later downloads return false.
 */
namespace VALVIVEX.Tools.Distributor
{
    using VALVIVEX.Tools.Helpers;
    using valvivex.lib;
    using valvivex.lib.cgmserver;
    using valvivex.lib.Distributor;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    /// <summary>
    /// Třída pro stažení souborů z Distributora.
    /// </summary>
    [Description("Třída pro stažení souborů z Distributora."), ComVisible(false)]
    internal class DistributorDownloadService : IDisposable
    {
        /// <summary>
        /// Copied from the controller at construction; it decides between logging and rethrowing in
        /// ExceptionProcess.
        /// </summary>
        private bool showErrorRequested;
        private DistributorServerInvoker serverInvoker { get; set; }

#pragma warning disable SCS0018, SCS0028, S4426, SCS0005
        /// <summary>
        /// Separate from the controller's own slot and, like it, per thread. Errors raised inside
        /// an async download are stored on the pool thread that ran it.
        /// </summary>
        [ThreadStatic] private static Exception _lastException;

        /// <summary>
        /// Událost vyvolaná po dokončení stahování souboru do lokální cesty.
        /// </summary>
        public event EventHandler<DownloadDistributorFileArgs> OnDownloadComplete;

        /// <summary>
        /// Událost vyvolaná po chybě při stahování souboru.
        /// </summary>
        public event EventHandler<DownloadDistributorFileArgs> OnDownloadFailed;

        /// <summary>
        /// Poslední vyvolaná výjimka
        /// </summary>
        public Exception LastException
        {
            get => _lastException;
            private set
            {
                _lastException = value;

                // Same rule as the controller: only non-DistributorException values are wrapped,
                // and only those raise OnException with a null sender.
                if (value is not null && !(value is DistributorException))
                {
                    _lastException = new DistributorException(value,
                        new System.Diagnostics.StackTrace(value, true));

                    OnException?.Invoke(null, new ExceptionArgs(_lastException));
                }
            }
        }
        public event EventHandler<ExceptionArgs> OnException;
        public bool Disposing
        {
            get; private set;
        }

        /// <summary>
        /// Named after DistributorController, so this switch shares its name and on/off setting
        /// with the controller's.
        /// </summary>
        private static System.Diagnostics.BooleanSwitch ssIntf =
          new System.Diagnostics.BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(),
          $"Protokoluje rozhraní {typeof(DistributorController)}", "1");
        private valvivex.lib.Distributor.IDistributorContract core;
        #pragma warning restore SCS0018, SCS0028, S4426, SCS0005

        public DistributorDownloadService(valvivex.lib.Distributor.IDistributorContract core, bool showErrorRequested)
        {
            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DistributorDownloadService|{DateTime.Now:o}");
            // If ExceptionProcess logs instead of throwing, construction finishes with core and
            // serverInvoker left null. Any later GoDownloadFile then fails inside its own try
            // block when it reads core.
            if (core is null)
            {
                var ArgumentNullException = new ArgumentNullException("Parametr 'core' is null.", new Exception("Před vytvořením service je nutné zavolat funkci DistributorController.Init()."));
                ExceptionProcess(ArgumentNullException, "DistributorDownloadService.ctor", false);
                return;
            }
            this.core = core;
            this.showErrorRequested = showErrorRequested;
            this.serverInvoker = new DistributorServerInvoker(core);
        }

        /// <summary>
        /// DTOR
        /// </summary>
        public void Dispose()
        {
            // Only sets the flag and traces; the server invoker is left as it is.
            if (Disposing)
                return;
            Disposing = true;
            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled,
                $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorDownloadService|{DateTime.Now:o}");
        }

        /// <summary>
        /// Stažení souboru(ů) na základě kódu informačního zdroje a verze.
        /// </summary>
        /// <param name="repository">Kód informačního zdroje.</param>
        /// <param name="version">Verze souboru(ů).</param>
        /// <param name="pathToSave">Cesta pro uložení stažených souborů.</param>
        /// <param name="unzip">Rozbalit zip archiv?</param>
        internal bool DownloadFile(string repository, string version, string pathToSave, bool unzip = true)
        {
            // Guid.Empty marks a synchronous call, so DownloadDistributorFileArgs for it never
            // carries a caller-supplied identifier.
            return GoDownloadFile(repository, version, pathToSave, unzip, uuid: Guid.Empty);
        }

        /// <summary>
        /// Asynchronně stáhne soubory(y) z Distributora na základě kódu informačního zdroje a verze.
        /// </summary>
        /// <param name="repository">Kód informačního zdroje.</param>
        /// <param name="version">Verze souboru(ů).</param>
        /// <param name="pathToSave">Cesta pro uložení stažených souborů.</param>
        /// <param name="unzip">Nastavit na false pokud rozbalení resource nechcete</param>
        /// <param name="uuid">(Nepovinné) Identifikátor pro dočasné uložení do cache</param>
        internal void DownloadFileAsync(string repository, string version, string pathToSave, bool unzip = true, Guid? uuid = null)
        {
            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DistributorDownloadService.DownloadFileAsync|{DateTime.Now:o}");

            var factory = new TaskFactory();
#pragma warning disable SCS0028 // Type information used to serialize and deserialize objects
            // The task is neither returned nor awaited. An exception that escapes GoDownloadFile,
            // which happens when showErrorRequested is false, stays inside the task and never
            // reaches the caller.
            factory.StartNew(() => 
            { 
                GoDownloadFile(repository, version, pathToSave, unzip, uuid); 
            });
#pragma warning restore SCS0028 // Type information used to serialize and deserialize objects
        }

        internal bool GoDownloadFile(string repository, string version, string pathToSave, bool unzip, Guid? uuid)
        {
            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DistributorDownloadService.GoDownloadFile|{DateTime.Now:o}");

            // After Dispose, nothing is downloaded and neither event is raised.
            if (Disposing)
            {
                System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorDownloadService.GoDownloadFile.Disposing|{DateTime.Now:o}");
                return false;
            }

            var result = false;
            try
            {
                // Pokud soubor už existuje, před stažením se smaže.
                if (File.Exists(pathToSave))
                    File.Delete(pathToSave);

                var _corePath = core.ServerScheme + "://" + core.ServerName + ":" + core.ServerPort + "/" + core.Modul + "/";

                // A repository code containing ".cached" is sent to the version-cached-file
                // endpoint, with the code taken from repository.Piece('.', 1). Any other code goes
                // to the version endpoint unchanged.
                var relativeUrl = !repository.Contains(".cached") ?
                            $"version?code={repository}&version={version}" :
                            $"version-cached-file?code={repository.Piece('.', 1)}&version={version}";
                // Cached files are never unpacked, whatever the caller asked for.
                unzip = unzip && !repository.Contains(".cached");

                this.serverInvoker.DownloadServer.DownloadFile(ServerWithRecovery.Cgmserver, _corePath, relativeUrl, pathToSave);

                // Success is judged only by the file's presence. This is meaningful because any
                // earlier file at the path was deleted before the transfer.
                result = File.Exists(pathToSave);

                if (result)
                {
                    // rozbalit stazene zip soubory hned
                    var returnPath = pathToSave;
                    if (unzip)
                    {
                        using (var converter = new ConverterContainer())
                        {
                            // The archive is unpacked into a folder next to it, named after the
                            // file without its extension; for example, C:\tmp\res.zip is unpacked
                            // into C:\tmp\res.
                            returnPath = Path.Combine(Path.GetDirectoryName(pathToSave), Path.GetFileNameWithoutExtension(pathToSave));
                            // On success the archive is removed and the folder is reported. On
                            // failure the archive is kept and its own path is reported instead.
                            if (converter.ZipUtility.ExtractToPath(pathToSave, returnPath, true))
                                File.Delete(pathToSave);
                            else
                                returnPath = pathToSave;
                        }
                    }
                    System.Diagnostics.Trace.WriteLineIf(
                        ssIntf.Enabled, $"[{ssIntf.DisplayName}]|VALVIVEX.Tools.Distributor.DistributorDownloadService.OnDownloadComplete.Invoke|{DateTime.Now:o}");
                    
                    // Carries the folder or the file path, depending on the unpacking branch
                    // above.
                    OnDownloadComplete?.Invoke(this, new DownloadDistributorFileArgs(returnPath, version, uuid));
                }
            }
            catch (Exception exc)
            {
                result = false;
                this.ExceptionProcess(exc, "VALVIVEX.Tools.Distributor.DistributorDownloadService.GoDownloadFile.OnDownloadFailed", false);
                // Reached only when showErrorRequested is true. Otherwise ExceptionProcess has
                // already thrown, and the failure event is not raised.
                OnDownloadFailed?.Invoke(this, new DownloadDistributorFileArgs(pathToSave, version, exc, uuid));
            }

            System.Diagnostics.Trace.WriteLineIf(
                ssIntf.Enabled,
                $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorDownloadService.GoDownloadFile|{DateTime.Now:o}");

            return result;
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
            // Same policy as the controller's handler, but it uses the flag copied at construction
            // rather than the controller's current ShowErrorRequested value.
            LastException = exc;
            System.Diagnostics.Trace.WriteLine(
#pragma warning disable S4487
                $"[{ssIntf.DisplayName}]|#{ident}|{DateTime.Now:o}|{exc.Message}|{exc.InnerException?.Message}");
#pragma warning restore S4487
            if (!silent && showErrorRequested)
            {
                ValvivexContainer.LogException(exc, ident, new System.Diagnostics.StackTrace(exc, true), trackLines);
            }

            if (!silent && !showErrorRequested)
            {
                throw LastException;
            }
        }
    }
}
