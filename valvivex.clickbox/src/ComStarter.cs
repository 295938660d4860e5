/*
 * Exposes a COM-callable facade that a host creates, initializes and then calls for institution
 * registration, inbox and outbox messaging, participant lists, tariff and contract changes, SSO
 * login links, service checks and configuration import or export. Most operations come in pairs:
 * the Xml form reads its inputs from COM IStream objects and writes its result into one, while the
 * Str form takes strings and returns the response through an out string. Work is passed to
 * controllers owned by the instance, or to service objects that are created and disposed for each
 * call. The core module, token service and current instance are held in static members, so every
 * instance in the process shares them. A caller constructs the object, may hand over token and
 * core services, calls Init or Initialize, and finally calls Dispose.
 */
using valvivex.clickbox.Controllers;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.lib.Common;
using valvivex.lib.Token;
using raldezo.Tokeny;
using System;
using System.ComponentModel;
using System.Diagnostics.PerformanceData;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using static valvivex.clickbox.logger.Logger;

namespace valvivex.clickbox
{
    /// <summary>
    /// ComVisible with AutoDual makes COM generate a dual class interface from the public members,
    /// so both early-bound and late-bound callers can reach them. The fixed Guid keeps the class
    /// identity stable across builds and registrations. Members marked ComVisible(false) stay
    /// callable from .NET but are left out of that interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("99173BDF-D232-4725-93AD-5EB8EB293813")]
    [Description("Startovací třída pro COM rozhraní")]
    public class ComStarter : IDisposable, valvivex.lib.Token.ITokenClient, valvivex.lib.Common.ICoreClient
    {
        /// <summary>
        /// Dispose sets this and nothing clears it, so a second Dispose call returns at once.
        /// </summary>
        public bool Disposing { get; private set; }
        /// <summary>
        /// Static, so all instances share it; it starts as IntPtr.Zero until a caller assigns it.
        /// </summary>
        [ComVisible(false)] public static nint DlgOwner { get; set; } = IntPtr.Zero;
        /// <summary>
        /// Initialize fills this from Core.AisType when it succeeds; until then it is an empty
        /// string.
        /// </summary>
        [ComVisible(false)] public static string HostProduct { get; set; } = "";
        /// <summary>
        /// Points to the instance most recently constructed or successfully initialized. Dispose on
        /// any instance sets it back to null for every caller.
        /// </summary>
        [ComVisible(false)] public static ComStarter Starter { get; private set; }
        /// <summary>
        /// Instance accessor over the static Core, so reading or writing it through one instance
        /// affects all of them.
        /// </summary>
        [ComVisible(false)]
        public ModulCore core
        {
            get { return ComStarter.Core; }
            set { ComStarter.Core = value; }
        }
        /// <summary>
        /// Shared core module. Each constructor replaces it with a fresh ModulCore and Dispose sets
        /// it to null; after that, Login and Initialize fail inside their try blocks and end in
        /// their catch handlers.
        /// </summary>
        [ComVisible(false)] public static ModulCore Core { get; set; } = null;
        /// <summary>
        /// Holds the monitor created by the most recent MonitorMessageCount call; GetMessageCount
        /// reads from it and Dispose disposes it.
        /// </summary>
        [ComVisible(true)] public ObservableMonitorCountFaktory ObservableMonitor { get; private set; }
        /// <summary>
        /// Backing field; it defaults to true, so until a caller turns it off the catch filters
        /// below take exceptions and turn them into results.
        /// </summary>
        private static bool _showErrorRequested = true;
        /// <summary>
        /// When false, the when (ShowErrorRequested) filters in the service-based methods do not
        /// match. Exceptions from those methods then reach the COM caller instead of becoming an
        /// error code or a null result.
        /// </summary>
        [ComVisible(true)] 
        public static bool ShowErrorRequested
        {
            get
            {
                return _showErrorRequested;
            }
            // Writing the flag also pushes it into Logger.ShowErrorRequested, so the logger and
            // the catch filters in this class stay in step.
            set
            {
                _showErrorRequested = value;
                Logger.ShowErrorRequested = value;
            }
        }
        /// <summary>
        /// SetTokenService stores this only when licence data is present; the Token getter reads it
        /// to fetch a token lazily.
        /// </summary>
        [ComVisible(false)] public static ITokenService TokenService { get; set; }
        /// <summary>
        /// Parsed form of the last non-empty token assigned through the Token setter while a
        /// TokenService was set. It stays null otherwise, and the lazy getter path never sets it.
        /// </summary>
        [ComVisible(false)]
        public static raldezo.Tokeny.ITokenReader TokenReader { get; private set; } = null;
        /// <summary>
        /// Cached token text; while it is null or empty, every read of Token tries to fetch again.
        /// </summary>
        private static string _token { get; set; } = null;

        [ComVisible(false)]
        public static string Token
        {
            // The getter fetches only when the cache is empty. It asks TokenService for a token
            // and, if one comes back, parses it as XML and keeps the selected token value. Any
            // exception is swallowed, so the getter returns null or whatever is cached and never
            // throws. If TokenService is null, the call is skipped and null is returned.
            get
            {
                if (Helper.IsNullOrEmpty(_token))
                {
                    try
                    {
                        // The raw response is stored first. If the XML parse below throws, the
                        // empty catch leaves that raw string in the cache instead of the extracted
                        // value.
                        _token = TokenService?.DejToken(true);
                        if (Helper.IsNotNullOrEmpty(_token))
                        {
                            // Only the value selected by "token" replaces the cached text, not the
                            // whole response document.
                            var xmlToken = new Xml(_token);
                            _token = xmlToken.SelectSingleValue("token");
                        }
                    }
                    catch { }
                }

                return _token;
            }
            set
            {
                // Null or empty input is ignored, so assigning an empty string cannot clear a
                // token that is already cached.
                if (string.IsNullOrEmpty(value))
                    return;

                _token = value;
                // When a token service is available, the new value is also parsed into
                // TokenReader, so the parsed form matches the cached text.
                if (!Helper.IsNullOrEmpty(_token) && TokenService != null)
                {
                    if (value != null)
                        TokenReader = TokenService.Parse(value);
                }
            }
        }
        /// <summary>
        /// Only SetCoreService assigns this, and only when the supplied object implements
        /// ICoreService.
        /// </summary>
        [ComVisible(false)]
        public static ICoreService CoreService { get; private set; }

        /// <summary>
        /// Passes the user id to the shared core. Any failure, including a null Core after Dispose,
        /// goes to Logger.Exception with false and is not thrown to the caller.
        /// </summary>
        [ComVisible(false)]
        public void Login(string userId)
        {
            try
            {
                Core.Login(userId);                
            }
            catch (Exception e)
            {
                Exception(e, false);
            }
        }

        /// <summary>
        /// Each instance creates one controller per operation area. The public Institution, Inbox,
        /// Outbox, Participants, Tarif and Zmena methods below pass their arguments straight to
        /// these and return whatever they return, with no error handling of their own.
        /// </summary>
        [ComVisible(false)]
        internal InboxController inboxController = new InboxController();
        [ComVisible(false)]
        internal OutboxController outboxController = new OutboxController();
        [ComVisible(false)]
        internal InstitutionController institutionController = new InstitutionController();
        [ComVisible(false)]
        internal ParticipantController participantController = new ParticipantController();
        [ComVisible(false)]
        internal ContractController contractController = new ContractController();
        /// <summary>
        /// Returns true when the Windows Installer product name for the given product code contains
        /// the literal "Armáda". Failing that, it returns true when the configuration value
        /// InstalledProductName equals that literal exactly.
        /// </summary>
        [ComVisible(false)]
        internal static bool IsArmy()
        {
            bool ret = false;

            // zjistíme název instalátoru
            System.Text.StringBuilder UpgradeCode = new System.Text.StringBuilder(4096);
            // The buffer capacity of 4096 goes in as the in/out size. On success,
            // MsiGetProductInfo writes the name into the builder and sets sz to its length in
            // characters.
            int sz = UpgradeCode.Capacity;
            int ret2 = NativeMethods.MsiGetProductInfo("{81F07A4F-A47E-4E0F-A75D-D24BD09BB2D8}", "InstalledProductName", UpgradeCode, ref sz);
            // A return of 0 is ERROR_SUCCESS. Any other code leaves ret false, so the
            // configuration fallback below decides.
            if (ret2 == 0)
            {
                // Trims the builder to the reported length so the search looks only at the product
                // name. For example, if sz comes back as 20, only those 20 characters are
                // searched.
                UpgradeCode.Length = sz;
                if (UpgradeCode.ToString().IndexOf("Armáda") != -1)
                    ret = true;
            }

            if (ret == false)
            { 
                // The comparison is exact and case-sensitive, with "" as the default, so a missing
                // setting gives false.
                ret = ConfigHelper.LoadString("InstalledProductName", "") == "Armáda";
            }
            return ret;
        }

        [ComVisible(false)]
        public void SetAlcatrazService(object alcatrazService)
        {

        }

        /// <summary>
        /// Takes a plain object because the host passes it across COM. It is stored only if it
        /// implements ITokenService and at least one of CustomerID, LsmClid or Licence in its
        /// LicenceInfo is non-null. Otherwise any TokenService stored earlier stays in place.
        /// </summary>
        [ComVisible(false)]
        public void SetTokenService(object tokenService)
        {
            // Logs the incoming argument before any of the checks run.
            Logger.MethodAndTrace(new LoggerParams("tokenService", tokenService));

            var token = tokenService as ITokenService;
            if (token != null)
            {
                if (token.LicenceInfo.CustomerID != null || token.LicenceInfo.LsmClid != null || token.LicenceInfo.Licence != null)
                {
                    TokenService = token;
                }
            }
        }

        [ComVisible(false)]
        public void SetCoreService(object coreService)
        {
            // Same pattern as SetTokenService: an object that does not implement ICoreService is
            // ignored without error, and any earlier value is kept.
            var ics = coreService as ICoreService;
            if(ics != null)
            {
                CoreService = ics;
            }
        }

        /// <summary>
        /// Relies on the Core created by the constructor. Once Core.Initialize succeeds,
        /// HostProduct is taken from the core and this instance becomes Starter. If it throws, both
        /// stay as they were and the error goes to Logger.Exception with true, whereas Login passes
        /// false.
        /// </summary>
        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            try
            {
                Core.Initialize(initializeDoc);
                HostProduct = Core.AisType;
                // Starter is set again here, so the instance that last initialized successfully is
                // the one exposed through Starter.
                Starter = this;                
            }
            catch (Exception e)
            {                
                Exception(e, true);
            }
        }

        /// <summary>
        /// String entry point for COM callers: it parses the text into an XmlDocument and hands the
        /// root element to Initialize. Malformed XML throws from LoadXml and is reported through
        /// the same Logger.Exception call instead of propagating.
        /// </summary>
        [ComVisible(true)]
        public void Init(string initalizeDocStr)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(initalizeDocStr);                
                Initialize(document.DocumentElement);                
            }
            catch (Exception e)
            {
                Exception(e, true);
            }
        }

        /// <summary>
        /// Creates a new monitor from the stream inputs, replaces the reference in
        /// ObservableMonitor, and returns what StartRange yields. The Interval variants differ only
        /// in calling StartInterval, and the Str variants only in taking strings.
        /// </summary>
        public object MonitorMessageCountXml(IStream xmlUser, IStream xmlData)
        {
            ObservableMonitor = new ObservableMonitorCountFaktory(this, xmlUser, xmlData);
            return ObservableMonitor.StartRange();
        }

        public object MonitorMessageCountAsIntervalXml(IStream xmlUser, IStream xmlData)
        {
            ObservableMonitor = new ObservableMonitorCountFaktory(this, xmlUser, xmlData);
            return ObservableMonitor.StartInterval();
        }

        public object MonitorMessageCountStr(string xmlUser, string xmlData)
        {            
            ObservableMonitor = new ObservableMonitorCountFaktory(this, xmlUser, xmlData);
            return ObservableMonitor.StartRange();
        }

        public object MonitorMessageCountAsIntervalStr(string xmlUser, string xmlData)
        {
            ObservableMonitor = new ObservableMonitorCountFaktory(this,xmlUser,xmlData);
            return ObservableMonitor.StartInterval();
        }
        
        /// <summary>
        /// Requires one of the MonitorMessageCount methods to have run first. Before that,
        /// ObservableMonitor is null and this call throws a NullReferenceException.
        /// </summary>
        public string GetMessageCount()
        {
            return ObservableMonitor.Confirm();
        }

        /// <summary>
        /// Each construction creates a new ModulCore tagged with this assembly's version string,
        /// overwrites the shared Core, and makes this instance the shared Starter before full
        /// logging is switched on.
        /// </summary>
        public ComStarter()
        {
            Core = new ModulCore(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            Starter = this;
            LoggerSettings.Settings.FullLog();
        }

        /// <summary>
        /// Repeat calls do nothing because of the Disposing flag. The first call disposes the
        /// monitor if one was started, then clears the shared Core and Starter for every instance
        /// in the process, writes a closing trace entry and releases the logger.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;
            // Uses the null-conditional operator because no monitor exists unless a
            // MonitorMessageCount method was called.
            ObservableMonitor?.Dispose();
            Core = null;
            ComStarter.Starter = null;
            Logger.ResultAndTrace();
            Logger.Release();
        }

        ~ComStarter()
        {
        }

        /// <summary>
        /// In each Xml/Str pair, the Xml form lets the controller write into the caller's xmlOutput
        /// stream, and the Str form returns the response through out. dlgParent is passed on
        /// unchanged.
        /// </summary>
        [ComVisible(true)]
        public int InstitutionRegisterXml(int dlgParent, IStream xmlUser, IStream xmlInput, IStream xmlOutput)
        {
            return institutionController.Register(dlgParent, xmlUser, xmlInput, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionRegisterStr(int dlgParent, string xmlUser, string xmlInput, out string xmlOutput)
        {
            return institutionController.Register(dlgParent, xmlUser, xmlInput, out xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionCheckAccountXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return institutionController.InstitutionCheckAccount(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionCheckAccountStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return institutionController.InstitutionCheckAccount(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionDetailAccountXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return institutionController.InstitutionDetailAccount(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionDetailAccountStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return institutionController.InstitutionDetailAccount(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// Overload that also returns the Institution object built by the controller through an
        /// extra out parameter.
        /// </summary>
        [ComVisible(true)]
        public int InstitutionDetailAccountStr(string xmlUser, string xmlData, out string xmlOutput, out Institution instituce)
        {
            return institutionController.InstitutionDetailAccount(xmlUser, xmlData, out xmlOutput, out instituce);
        }

        [ComVisible(true)]
        public int InstitutionChangeAccountXml(int dlgParent, IStream xmlUser, IStream xmlInput, IStream xmlOutput)
        {
            return institutionController.InstitutionChangeAccount(dlgParent, xmlUser, xmlInput, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionChangeAccountStr(int dlgParent, string xmlUser, string xmlInput, out string xmlOutput)
        {
            return institutionController.InstitutionChangeAccount(dlgParent, xmlUser, xmlInput, out xmlOutput);
        }
        
        [ComVisible(true)]
        public int InstitutionStatusXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return institutionController.InstitutionStatus(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionStatusStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return institutionController.InstitutionStatus(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// contractController handles contract fetching, not institutionController, even though the
        /// method name starts with Institution.
        /// </summary>
        [ComVisible(true)]
        public int InstitutionContractFetchXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.ContractFetch(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionContractFetchStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.ContractFetch(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionActivateLinkXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return institutionController.SendActivateLink(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InstitutionActivateLinkStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return institutionController.SendActivateLink(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// Because it is internal, code in this assembly can call it, but it is not part of the COM
        /// interface.
        /// </summary>
        [ComVisible(false)]
        internal int InstitutionExists(string xmlUser, string xmlData, out string xmlOutput)
        {
            return institutionController.InstitutionExists(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InboxCountNewMessagesXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return inboxController.InboxNew(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxCountNewMessagesStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return inboxController.InboxNew(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InboxListMessagesXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return inboxController.ListMessages(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxListMessagesStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return inboxController.ListMessages(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InboxUpdateReadXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return inboxController.UpdateReadMessage(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxUpdateReadStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return inboxController.UpdateReadMessage(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InboxSizeXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return inboxController.InboxSize(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxSizeStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return inboxController.InboxSize(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// outboxController handles sending and counting unsent messages, despite the Inbox prefix
        /// on these methods.
        /// </summary>
        [ComVisible(true)]
        public int InboxSendNewMessageXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return outboxController.SendMessage(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxSendNewMessageStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return outboxController.SendMessage(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int InboxCountUnsendMessagesXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return outboxController.CountUnsendMessages(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int InboxCountUnsendMessagesStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return outboxController.CountUnsendMessages(xmlUser, xmlData, out xmlOutput);
        }


        [ComVisible(true)]
        public int OutboxListMessagesXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return outboxController.OutboxListMessagesXml(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int OutboxListMessagesStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return outboxController.OutboxListMessagesStr(xmlUser, xmlData, out xmlOutput);
        }


        /// <summary>
        /// The message history pair also goes to outboxController.
        /// </summary>
        [ComVisible(true)]
        public int HistorieZpravXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return outboxController.HistorieZprav(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int HistorieZpravStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return outboxController.HistorieZprav(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// The participant operations take only the user XML and an output; they have no data
        /// argument.
        /// </summary>
        [ComVisible(true)]
        public int ParticipantsRefreshSyncXml(IStream xmlUser, IStream xmlOutput)
        {
            return participantController.ParticipantsRefreshSync(xmlUser, xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsRefreshSyncStr(string xmlUser, out string xmlOutput)
        {
            return participantController.ParticipantsRefreshSync(xmlUser, out xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsRefreshXml(IStream xmlUser, IStream xmlOutput)
        {
            return participantController.ParticipantsRefresh(xmlUser, xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsRefreshStr(string xmlUser, out string xmlOutput)
        {
            return participantController.ParticipantsRefresh(xmlUser, out xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsFileXml(IStream xmlUser, IStream xmlOutput)
        {
            return participantController.ParticipantsFile(xmlUser, xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsFileStr(string xmlUser, out string xmlOutput)
        {
            return participantController.ParticipantsFile(xmlUser, out xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsVersionXml(IStream xmlUser, IStream xmlOutput)
        {
            return participantController.ParticipantsVersion(xmlUser, xmlOutput);
        }

        [ComVisible(true)]
        public int ParticipantsVersionStr(string xmlUser, out string xmlOutput)
        {
            return participantController.ParticipantsVersion(xmlUser, out xmlOutput);
        }

        /// <summary>
        /// The tariff change pair returns the controller's bool instead of the int code used by the
        /// other methods.
        /// </summary>
        [ComVisible(true)]
        public bool ZmenaTarifuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.ChangeTarif(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public bool ZmenaTarifuStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.ChangeTarif(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int TarifCheckXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.CheckTarif(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int TarifCheckStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.CheckTarif(xmlUser, xmlData, out xmlOutput);
        }

        [ComVisible(true)]
        public int TarifInfoXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.TarifInfo(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int TarifInfoStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.TarifInfo(xmlUser, xmlData, out xmlOutput);
        }


        [ComVisible(true)]
        public int ZmenaIcoXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.ChangeICO(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int ZmenaIcoStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.ChangeICO(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// The ZmenaIcoW pair calls ChangeIcoWin, a separate controller method from the ChangeICO
        /// used by the ZmenaIco pair.
        /// </summary>
        [ComVisible(true)]
        public int ZmenaIcoWXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            return contractController.ChangeIcoWin(xmlUser, xmlData, xmlOutput);
        }

        [ComVisible(true)]
        public int ZmenaIcoWStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.ChangeIcoWin(xmlUser, xmlData, out xmlOutput);
        }
        /// <summary>
        /// Internal like InstitutionExists, so it does not appear on the COM interface.
        /// </summary>
        [ComVisible(false)]
        internal int InstitutionContractNew(string xmlUser, string xmlData, out string xmlOutput)
        {
            return contractController.ContractNew(xmlUser, xmlData, out xmlOutput);
        }

        /// <summary>
        /// Builds a LoginSsoService from the inputs, runs GetLoginSso and returns its UrlLink; the
        /// service is disposed before the method returns. When ShowErrorRequested is true, an
        /// exception is logged and null is returned. When it is false, the exception reaches the
        /// caller and the closing ResultAndTrace is skipped.
        /// </summary>
        [ComVisible(true)]
        public string LoginLinkSsoXml(IStream xmlUser, IStream xmlData)
        {
            // The start time from MethodAndTrace is handed back to ResultAndTrace to close this
            // call's trace entry.
            DateTime startDate = Logger.MethodAndTrace();
            string result;
            try
            {
                using (LoginSsoService sso = new LoginSsoService(xmlUser, xmlData))
                {
                    sso.GetLoginSso();
                    result = sso.UrlLink;
                }

            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                result = null;
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// String-input twin of LoginLinkSsoXml, with the same result and error rules.
        /// </summary>
        [ComVisible(true)]
        public string LoginLinkSsoStr(string xmlUser, string xmlData)
        {
            DateTime startDate = Logger.MethodAndTrace();
            string result;
            try
            {
                using (LoginSsoService sso = new LoginSsoService(xmlUser, xmlData))
                {
                    sso.GetLoginSso();
                    result = sso.UrlLink;
                }

            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                result = null;
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// The remaining methods follow one pattern: run the service, return its int result and
        /// write its ResponseXml to the output. On a caught exception, an ExceptionWriter built
        /// from it supplies both the returned error code and the XML written to the same output.
        /// The caller therefore gets an error document in place of the response unless
        /// ShowErrorRequested is false.
        /// </summary>
        [ComVisible(true)]
        public int MessagesCacheSynchronizeXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (MailService sync = new MailService(xmlUser, xmlData))
                {
                    result = sync.CacheSynchronize();
                    // The output is written inside the using block, so ResponseXml is read before
                    // the service is disposed.
                    sync.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                // The ExceptionWriter is disposed only after its code and XML have been copied
                // out.
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlEx.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// String form. xmlOutput is assigned on both the success and the caught-error paths, so
        /// the out parameter is definitely assigned whenever the method returns normally.
        /// </summary>
        [ComVisible(true)]
        public int MessagesCacheSynchorizeStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using(MailService sync = new MailService(xmlUser, xmlData))
                {
                    result = sync.CacheSynchronize();
                    xmlOutput = sync.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlOutput = xmlEx.ToString();
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// Passes true as the second ModulAliveService argument; the TestServiceSync pair passes
        /// false.
        /// </summary>
        [ComVisible(true)]
        public int TestServiceXml(IStream xmlUser, IStream xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using ( ModulAliveService sync = new ModulAliveService(xmlUser, true))
                {
                    result = sync.GetAlive();
                    sync.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlEx.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        [ComVisible(true)]
        public int TestServiceStr(string xmlUser, out string xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ModulAliveService sync = new ModulAliveService(xmlUser, true))
                {
                    // Only this variant sets ServerAsync to false before GetAlive; TestServiceXml
                    // leaves the property as the service set it.
                    sync.ServerAsync = false;
                    result = sync.GetAlive();
                    xmlOutput = sync.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlOutput = xmlEx.ToString();
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// Same flow as TestServiceXml, but with false as the constructor flag.
        /// </summary>
        [ComVisible(true)]
        public int TestServiceSyncXml(IStream xmlUser, IStream xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ModulAliveService sync = new ModulAliveService(xmlUser,false))
                {
                    result = sync.GetAlive();
                    sync.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlEx.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        [ComVisible(true)]
        public int TestServiceSyncStr(string xmlUser, out string xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ModulAliveService sync = new ModulAliveService(xmlUser, false))
                {
                    result = sync.GetAlive();
                    xmlOutput = sync.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlOutput = xmlEx.ToString();
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// Runs Import on a ConfigManipulatorServices built from the user and data inputs. The
        /// result and response are handled as in the other service methods.
        /// </summary>
        [ComVisible(true)]
        public int ConfigImportXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ConfigManipulatorServices sync = new ConfigManipulatorServices(xmlUser,xmlData))
                {
                    result = sync.Import();
                    sync.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlEx.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// String form of the import. xmlOutput carries the response or the error document.
        /// </summary>
        [ComVisible(true)]
        public int ConfigImportStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ConfigManipulatorServices sync = new ConfigManipulatorServices(xmlUser, xmlData))
                {
                    result = sync.Import();
                    xmlOutput = sync.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlOutput = xmlEx.ToString();
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// Export counterpart of ConfigImportXml: same service type, but Export is called instead
        /// of Import.
        /// </summary>
        [ComVisible(true)]
        public int ConfigExportXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ConfigManipulatorServices sync = new ConfigManipulatorServices(xmlUser, xmlData))
                {
                    result = sync.Export();
                    sync.ResponseXml.ToIStream(xmlOutput);
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlEx.ToIStream(xmlOutput);
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }

        /// <summary>
        /// String form of the export, with the same result and error handling as ConfigImportStr.
        /// </summary>
        [ComVisible(true)]
        public int ConfigExportStr(string xmlUser, string xmlData, out string xmlOutput)
        {
            DateTime startDate = Logger.MethodAndTrace();
            int result;
            try
            {
                using (ConfigManipulatorServices sync = new ConfigManipulatorServices(xmlUser, xmlData))
                {
                    result = sync.Export();
                    xmlOutput = sync.ResponseXml.ToString();
                }
            }
            catch (Exception e) when (ShowErrorRequested)
            {
                Logger.Exception(e, false);
                using (ExceptionWriter xmlEx = new ExceptionWriter(e))
                {
                    result = xmlEx.ErrorCode;
                    xmlOutput = xmlEx.ToString();
                }
            }
            Logger.ResultAndTrace(startDate);
            return result;
        }
    }
}
