/*
 * Acts as the COM-visible entry object. It creates one API object per module, starts a shared
 * polling controller and owns the static ModulCore that the modules share. The constructor starts
 * Pickup, hands it to ARI and only then creates Core. Init parses a string and calls Initialize,
 * which feeds the document to Core and records this instance in the static starter. Login forwards
 * to Core. Core and starter are static, so constructing a second instance replaces the Core that
 * every instance sees. Dispose tears down the module objects and clears both statics.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using valvivex.isin.ari;
using valvivex.isin.isin;
using valvivex.isin.Modules.NRPZS;
using valvivex.isin.ocko;
using valvivex.isin.logger;
using valvivex.isin.ksrzis;
using valvivex.isin.registry.iscl;

namespace valvivex.isin
{
    [Guid("506C2437-4582-462A-BB7B-8EAF35225351")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class ComMainStarter : IDisposable
    {
        /// <summary>
        /// na vraci AssemblyVersion
        /// </summary>
        public static string GetVersion() => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// na vraci jmeno DLL
        /// </summary>
        public static string GetNameAssembly() => Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// Set on the first Dispose call so that any later call returns immediately.
        /// </summary>
        public bool Disposing { get; private set; }
        /// <summary>
        /// Managed object for Polling
        /// </summary>
        [ComVisible(true)]
        public object Monitor => Pickup?.Monitor;

        /// <summary>
        /// Exceptions, such as a non-numeric id rejected by ModulCore.Login, are only logged. The
        /// COM caller is not told that the login failed.
        /// </summary>
        [ComVisible(true)]
        public void Login(string userId)
        {
            try
            {
                Logger.MethodAndTrace(("userId", userId));
                Core.Login(userId);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Only logs the argument. The object is not stored anywhere.
        /// </summary>
        [ComVisible(true)]
        public void SetAlcatrazService(object alcatrazService)
        {
            Logger.MethodAndTrace(("alcatrazService", alcatrazService));
        }

        /// <summary>
        /// CVAK token Service
        /// </summary>
        [ComVisible(true)]
        public void SetTokenService(object tokenService)
        {
            // Only logs the argument, under the label "alcatrazService". Nothing is stored.
            Logger.MethodAndTrace(("alcatrazService", tokenService));
        }

        /// <summary>
        ///     Inicalizace lib (inicializace dll brany mezi lib a COM vrstvl
        /// (zpracovani initalizeDoc a ina pocatecni inizializace)
        /// </summary>
        /// <param name="initializeDoc">Uvodni xml</param>
        /// <paramref name="initializeDoc" />
        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            // Relies on Core created by the constructor; after Dispose, Core is null. Unlike Init,
            // this method rethrows after logging.
            try
            {
                Core.Initialize(initializeDoc);
                // The static starter is assigned only after Core accepted the document.
                starter = this;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                throw;
            }
        }

        [ComVisible(true)]
        public void Init(string initalizeDocStr)
        {
            Logger.Method(("initializeDoc", initalizeDocStr));
            // Any parse or initialization error is logged and swallowed. Core then stays
            // uninitialized, and Logger.Result still runs.
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(initalizeDocStr);
                Initialize(doc.DocumentElement);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            Logger.Result();
        }

        /// <summary>
        /// Managed object for Polling
        /// </summary>
        public PickupController Pickup { get; private set; } = new PickupController();

        public ComNRPZS NRPZS { get; set; } = new ComNRPZS();

        [ComVisible(true)]
        public ComKsrzis Ksrzis { get; } = new ComKsrzis();

        [ComVisible(true)]
        public ComOcko Ocko { get; set; } = new ComOcko();

        [ComVisible(true)]
        public ApiIsin Isin { get; set; } = new ApiIsin();

        /// <summary>
        ///     API registru AIS
        /// </summary>
        [ComVisible(true)] public ApiRegistrAri ARI { get; set; } = new ApiRegistrAri();

        [ComVisible(true)] public ComISCL ISCL { get; set; } = new ComISCL();

        public ComMainStarter()
        {
            // Runs before Core is replaced, so it logs the document held by the previous
            // instance's Core, or nothing on the first construction.
            Logger.MethodAndTrace(("initializeDoc", Core?.initializeDoc?.OuterXml?.ToString()));
            // Pickup has to be started before ARI receives it.
            Pickup.PickupStart(2500);
            ARI.Pickup = Pickup;
            // Every construction creates a new static Core. That Core stays uninitialized until
            // Init or Initialize is called.
            Core = new ModulCore(GetVersion());

            Logger.Result();
        }

        /// <summary>
        ///     IDispose nejspise .. (povimnout si dalsi funkce Release overeno-tim,ze to resim pro C#)
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing.
            if (Disposing) return;
            Disposing = true;
            Core = null;
            Isin.CovidTesty.Dispose();
            Isin.LekoveZadanky.Dispose();
            Isin.Pacient.Dispose();
            Ocko.Dispose();
            ARI.Dispose();
            Pickup.Dispose();
            // The static reference is cleared last, so a later Initialize on a new instance sets
            // it again.
            starter = null;

            Logger.ResultAndTrace();
            // The logger is released only after the final result has been written.
            Logger.Release();
        }

        public static bool ShowErrorRequested { get; set; } = true;

        /// <summary>
        /// Shared by all instances and all modules. It is null before the first construction and
        /// after Dispose.
        /// </summary>
        public static ModulCore Core { get; set; } = null;

        public static ComMainStarter starter { get; set; } = null;
    }
}
