using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using valvivex.bradelix.logger;
using valvivex.lib.cgmserver;
using VALVIVEX.Tools.raldezo;
using valvivex.lib;
using valvivex.lib.Token;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;
using valvivex.bradelix.ServerClient;
using valvivex.bradelix.Common;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.KRPZS;
using valvivex.bradelix.KRP;
using valvivex.bradelix.KRZP;
using valvivex.bradelix.DU;
using valvivex.bradelix.ELP;
using valvivex.bradelix.SZZ;
using valvivex.bradelix.KRO;
using valvivex.bradelix.SN;
using valvivex.bradelix.eZadanka;
using valvivex.bradelix.Ciselniky;
using System.Collections.Concurrent;
using valvivex.bradelix.Modules;
using valvivex.bradelix.Modules.EZCA2.ServicesStarters;
using System.IO;
using valvivex.bradelix.Gateway;

namespace valvivex.bradelix
{
    /// <summary>
    /// COM-created entry point that owns the service namespaces and the shared pickup controller.
    /// Each constructor call replaces the static Pickup and Starter, so only the latest instance
    /// receives pickup results.
    /// </summary>
    [ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("8F26328B-601B-469C-88B1-2587FD5B8066")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class ComStarter : ComStarterCore, System.IDisposable
    {
        #region Implementation of IDisposable

        [ComVisibleAttribute(true)]
        public bool Disposing { get; private set; } = false;

        public void Dispose()
        {
            // Guards against a second run, because both an explicit Dispose and the finalizer call
            // this method.
            if (Disposing) return;
            Disposing = true;

            // Deletes the files the logger could not delete earlier. A failure is only logged, so
            // one locked file does not stop the rest of the teardown.
            foreach (string path in FileTrashCan)
            {
                if (File.Exists(path))
                {
                    try
                    {
                        File.Delete(path);
                        Logger.Hint(ssIntf, $"Soubor {path} vymazán při uvolňování knihovny (odložené mazání).");
                    }
                    catch (Exception e)
                    {
                        Logger.Hint(ssIntf, $"Nepodařilo se smazat soubor: {path}. {e.Message}");
                    }
                }
            }

            // The null-conditional calls tolerate a caller that set a service property to null
            // through COM. SZZ, TERMX, EZCA2, Certificate and DU are not disposed here.
            Pacient?.Dispose();
            Pracovnik?.Dispose();
            Poskytovatel?.Dispose();
            Uloziste?.Dispose();
            Posudky?.Dispose();
            Opravneni?.Dispose();
            Notifikace?.Dispose();
            Ciselnik?.Dispose();
            Zadanka?.Dispose();
            ServiceManager.OnComplete -= Service_OnComplete;
            ServiceManager.OnError -= Service_OnError;

            // Pickup is static and shared, so only the current starter disposes the controller.
            // Clears the static back-reference so the disposed instance is no longer reachable as
            // the current starter.
            if (ReferenceEquals(Starter, this))
            {
                Pickup?.Dispose();
                Starter = null;
            }
            Logger.ResultAndTrace(ssIntf);
        }


        /// <summary>
        /// Static and shared by all instances. It is replaced in every constructor.
        /// </summary>
        [ComVisibleAttribute(false)]
        internal static PickupController Pickup { get; set; } = null;

        /// <summary>
        /// The finalizer runs Dispose on the finalizer thread, so the file deletion and service
        /// disposal can also happen there when a COM client never calls Dispose.
        /// </summary>
        ~ComStarter()
        {
            Dispose();
        }


        #endregion


        #region Fields, Properties

        /// <summary>
        /// Interface logging is on by default ("1"). The debug switch below is off by default
        /// ("0").
        /// </summary>
        [ComVisibleAttribute(false)]
        public static BooleanSwitch ssIntf = new BooleanSwitch("bradelix_logger", "Protokoluje rozhraní BRADELIX", "1");

        [ComVisibleAttribute(false)]
        public static BooleanSwitch ssDebugLogOn = new BooleanSwitch("debuglogon", "Protokoluje rozhraní BRADELIX v režimu ladění", "0");

        private object _monitor;

        [ComVisibleAttribute(false)]
        public static ComStarter Starter;

        #endregion

        #region Monitors

        [ComVisibleAttribute(true)]
        public Object Monitor
        {
            get { return _monitor; }
            set { _monitor = value; }
        }

        #endregion Monitor


        #region Exposed part

        [ComVisibleAttribute(true)]
        [Obsolete("Jmenný prosotr DU bude zrušen. Použivejte jmenný prostor Uloziste.")]
        public DU.DU_Services DU => Uloziste;

        [ComVisibleAttribute(true)]
        public Gateway.ComCertificate Certificate { get; set; } = new ComCertificate();

        [ComVisibleAttribute(true)]
        public Ciselniky.Ciselniky_Services Ciselnik { get; set; } = new Ciselniky.Ciselniky_Services();

        [ComVisibleAttribute(true)]
        public KRP.KRP_Services Pacient { get; set; } = new KRP.KRP_Services();

        [ComVisibleAttribute(true)]
        public KRZP.KRZP_Services Pracovnik { get; set; } = new KRZP.KRZP_Services();

        [ComVisibleAttribute(true)]
        public KRPZS.KRPZS_Services Poskytovatel { get; set; } = new KRPZS.KRPZS_Services();

        [ComVisibleAttribute(true)]
        public DU.DU_Services Uloziste { get; set; } = new DU.DU_Services();

        [ComVisibleAttribute(true)]
        public ELP.ELP_Services Posudky { get; set; } = new ELP.ELP_Services();

        [ComVisibleAttribute(true)]
        public SZZ.SZZ_Services SZZ { get; set; } = new SZZ.SZZ_Services();

        [ComVisibleAttribute(true)]
        public KRO.KRO_Services Opravneni { get; set; } = new KRO.KRO_Services();

        [ComVisibleAttribute(true)]
        public SN.NotifikaceServices Notifikace { get; set; } = new SN.NotifikaceServices();

        [ComVisibleAttribute(true)]
        public TermX.TermXServices TERMX { get; set; } = new TermX.TermXServices();

        [ComVisibleAttribute(true)]
        public eZadanka.EZadanka_Services Zadanka { get; set; } = new eZadanka.EZadanka_Services();

        [ComVisibleAttribute(true)]
        public valvivex.bradelix.Modules.EZCA2.ServicesStarters.EZCA2_Services EZCA2 { get; set; } = new valvivex.bradelix.Modules.EZCA2.ServicesStarters.EZCA2_Services();
        #endregion


        #region Constructor
        /// <summary>
        /// Logging is configured before anything else so that the subscriptions below are already
        /// traced.
        /// </summary>
        public ComStarter()
        {
            Logger.Fulllog(ssDebugLogOn.Enabled);
            Logger.MethodAndTrace(ssIntf.Enabled || ssDebugLogOn.Enabled);

            // The second argument 1500 is passed as given to PickupController; its meaning is
            // defined there.
            Pickup = new PickupController(this, 1500);
            Starter = this;
            // Subscriptions go to static ServiceManager events and are removed in Dispose. Until
            // then the handlers keep the instance alive.
            ServiceManager.OnComplete += Service_OnComplete;
            ServiceManager.OnError += Service_OnError;

            // Only collects the paths here; the files are deleted in Dispose.
            Logger.OnFileDeleteFailed += path => FileTrashCan.Add(path);
        }

        #endregion Constructor

        #region Pickup


        /// <summary>
        /// ConcurrentBag because the logger can report failures from worker threads while other
        /// code enumerates the bag. Duplicate paths are kept; the File.Exists check in Dispose
        /// skips a path that is already gone.
        /// </summary>
        [ComVisibleAttribute(false)]
        internal static ConcurrentBag<string> FileTrashCan { get; set; } = new ConcurrentBag<string>();

        [ComVisibleAttribute(true)]
        public bool PickupMessageXml(String uuid, IStream outputStream)
        {
            return Pickup.PickupMessageXml(uuid, outputStream);
        }

        [ComVisibleAttribute(true)]
        public bool PickupMessageStr(String uuid, out String outputStream)
        {
            return Pickup.PickupMessageStr(uuid, out outputStream);
        }

        /// <summary>
        /// Metoda je volane, když se ve vlákně vyvolaném v kontextu (volající modulu) vyskytne chyba. Např. problém se sítí, se zařízeními, …
        /// Metoda je využivána jen v režimu pickupu (paralelního zpracování služeb)
        /// </summary>
        /// <remarks>Metoda je rutinně volána ze vzáku, kde se vytváří asynchroní úkoly za účelem paralelního běhu služeb</remarks>
        /// <param name="sender">Referenceni třida, které vyvolala událost</param>
        /// <param name="e">Událost, která je vola je, pokud je výsledek chyba.</param>
        void Service_OnError(object sender, EventRequestFailed e)
        {
            Logger.Method(ssIntf);
            // Reports the inner exception's message when there is one, because a wrapper exception
            // usually carries only a generic text. The original request body is kept in the pickup
            // message.
            var pickupMessage = new PickupMessage(e.Uuid.ToString(), "exception", e.Exception.InnerException?.Message ?? e.Exception.Message, e.Body);
            // Errors and successes go into the same wait list, keyed by the request uuid, so the
            // caller picks both up the same way.
            Pickup.AppendWaitList(e.Uuid.ToString(), pickupMessage);
        }

        /// <summary>
        /// Metoda je volane, když se služba ve vlákně vyvolaném v kontextu (volající modulu) dokončí bez chyby.
        /// Metoda je využivána jen v režimu pickupu (paralelního zpracování služeb)
        /// </summary>
        /// <remarks>Metoda je rutinně volána ze vzáku, kde se vytváří asynchroní úkoly za účelem paralelního běhu služeb</remarks>
        /// <param name="sender">Referenceni třida, které vyvolala událost</param>
        /// <param name="e">Událost, která je vola je, pokud je výsledek bez chyby.</param>
        void Service_OnComplete(object sender, EventRequestCompleted e)
        {
            Logger.Method(ssIntf);
            Pickup.AppendWaitList(e.Uuid.ToString(), e.PickupMessage);
        }

        #endregion Pickup


        #region Debug

        /// <summary>
        /// Generuje chybu 4010 (Komunikace se službou se nezdařila).
        /// </summary>
        /// <param name="response">XML element</param>
        /// <returns>Kód === 4010</returns>
        [ComVisibleAttribute(true)]
        public int TestException4010Xml(IStream response)
        {
            // The XML variant reuses the string variant and then writes the result into the COM
            // stream, so both variants produce the same content.
            int code = TestException4010Str(out var strResponse);

            ConverterAdapter.ToIStream(response, strResponse);

            return code;
        }

        /// <summary>
        /// Generuje chybu 4010 (Komunikace se službou se nezdařila).
        /// </summary>
        /// <param name="response">XML vrácené</param>
        /// <returns>Kód === 4010</returns>
        [ComVisibleAttribute(true)]
        public int TestException4010Str(out string response)
        {
            response = new XDocument(
                    new XElement("response",
                        new XElement("exception", "System.Exception"),
                        new XElement("code", 4010),
                        new XElement("message",
                            "(MZČR)Komunikace se službou elektronického zdravotnictví MZČR se nezdařila.\n" +
                            "Prosím ověřte, zda splňujete požadavky pro přístup vyhlášený MZČR."),
                        new XElement("detail",
                            new XElement("link", "https://www.vendor.example/blog/zprovozneni-komunikace-s-kmenovymi-registry-2061"),
                            new XElement("serverMessage", "Přístup byl zamítnut.")))
                    )

                .Root.ToString();
            return 4010;
        }

        /// <param name="config"> &lt;config&gt;&lt;timeout&gt;5&lt;/timeout&gt;&lt;/config&gt;</param>
        /// <param name="response">Stream s reultatem</param>
        /// <returns>Výsledek kontroly času</returns>
        [ComVisibleAttribute(true)]
        public bool CheckDateTimeXml(IStream config, IStream response)
        {
            // ContractConfig accepts either the IStream or the string form of the config, so both
            // entry points behave alike.
            bool returnValue = NtpTimeValidator.Check(new ContractConfig(config), out var strResponse);

            ConverterAdapter.ToIStream(response, strResponse);

            return returnValue;
        }

        /// <param name="config"> &lt;config&gt;&lt;timeout&gt;5&lt;/timeout&gt;&lt;/config&gt;</param>
        /// <param name="response">XML s výsledkem</param>
        /// <returns>Výsledek kontroly času</returns>
        [ComVisibleAttribute(true)]
        public bool CheckDateTimeStr(string config, out string response)
        {
            return NtpTimeValidator.Check(new ContractConfig(config), out response);
        }
        #endregion Debug
    }
}
