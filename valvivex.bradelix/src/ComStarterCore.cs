/*
 * Holds the server connection and startup data for the COM entry point. A host hands in a server
 * core service, a token service and an initialization XML element, and these are kept for building
 * the server URL and fetching an access token. The server service, its name and port, and the
 * initialization document live in static members, so whatever one instance receives is seen by
 * every instance. Initialize must run before ServerUrl gives a real address, and SetTokenService
 * must run before Token can return anything.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Web;
using VALVIVEX.Tools.raldezo;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.logger;
using valvivex.bradelix.ServerClient;
using valvivex.lib;
using valvivex.lib.cgmserver;
using valvivex.lib.Token;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace valvivex.bradelix
{
    [ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("C0F16CFB-C7D6-4C58-8A13-3E1BA483AC63")]
    public class ComStarterCore : IServerCoreServiceClient, ITokenClient
    {

        [ComVisibleAttribute(false)]
        public static IServerCoreService ServerCoreService { get; set; }

        [ComVisibleAttribute(false)]
        public static string ValvivexServerName { get; private set; }

        [ComVisibleAttribute(false)]
        public static string ValvivexServerPort { get; private set; }

        [ComVisibleAttribute(false)]
        public IInitializeDoc InitializeDoc
        {
            // Reads and writes the static StaticInitializeDoc, so a document set through one
            // instance replaces it for every instance.
            get { return StaticInitializeDoc; }
            protected set { StaticInitializeDoc = value; }
        }

        [ComVisibleAttribute(false)]
        public static IInitializeDoc StaticInitializeDoc { get; protected set; }

        [ComVisibleAttribute(false)]
        public string ServerUrl => InitializeDoc?.ServerPort == "8080"
            ? "http://" + InitializeDoc?.ServerName + ":" + InitializeDoc?.ServerPort
            : "https://" + InitializeDoc?.ServerName + ":" + InitializeDoc?.ServerPort;


        [ComVisibleAttribute(false)]
        public ITokenService TokenService { get; private set; }



        private string _token;
        [ComVisibleAttribute(false)]
        public string Token
        {
            get
            {
                // Fetches the token lazily and caches it only once it is non-null; an empty answer
                // or XML without a matching token element leaves it null, so the next read asks
                // the service again.
                if (_token == null && TokenService != null)
                {
                    var tokenService = TokenService.DejToken(true);
                    if (tokenService.IsNotNullOrEmpty())
                    {
                        var x = new XmlDocument();
                        x.LoadXml(tokenService);
                        // The XPath matches a token element that is the child of some element, so
                        // a token that is itself the document root is not found.
                        _token = x.SelectSingleNode(".//*/token")?.InnerText;
                    }
                }
                return _token;
            }
        }


        [ComVisibleAttribute(false)]
        public void Login(string userId)
        {
        }

        [ComVisibleAttribute(false)]
        public void SetAlcatrazService(object alcatrazService)
        {
        }

        [ComVisibleAttribute(false)]
        public void Initialize(System.Xml.XmlElement initializeDoc)
        {
            try
            {
                CoreInitialize(initializeDoc);
            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
                // The bare throw passes the original exception and its stack trace on to the
                // caller after logging.
                throw;
            }
        }

        [ComVisibleAttribute(false)]
        public void SetServerCoreService(object service)
        {
            var serverCoreService = service as IServerCoreService;
            // An object that does not implement IServerCoreService is ignored, and the earlier
            // static values stay.
            if (serverCoreService != null)
            {
                ServerCoreService = serverCoreService;
                ValvivexServerName = serverCoreService.ServerName;
                ValvivexServerPort = serverCoreService.ServerPort;

                try
                {
                    // The service, name and port are already stored, so a failure in the converter
                    // setup is swallowed without undoing them.
                    FhirConverterAdapter.SetServerCoreService(serverCoreService);
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        [ComVisibleAttribute(false)]
        public void SetTokenService(object service)
        {
            var tokenService = service as ITokenService;
            if (tokenService != null)
            {
                TokenService = tokenService;
            }
        }

        internal void CoreInitialize(XmlElement initializeDoc)
        {
            // The assignment to InitializeDoc comes last, so if TLS setup or SetInitializeDoc
            // throws, the previously stored document stays in place.
            TlsConfigurator.NastavTLS();
            IInitializeDoc initData = new ValvivexContainer().Resolve<IInitializeDoc>();
            initData.SetInitializeDoc(initializeDoc);
            InitializeDoc = initData;
        }

        [ComVisibleAttribute(true)]
        public static string GetVersion()
        {
            var a = Assembly.GetExecutingAssembly();
            return a.GetName().Version.ToString();
        }
        [ComVisibleAttribute(true)]
        public static string GetNameAssembly()
        {
            var a = Assembly.GetExecutingAssembly();
            return a.GetName().Name;
        }
    }
}
