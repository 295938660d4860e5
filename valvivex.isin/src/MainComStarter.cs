/*
 * Serves as the COM entry object that owns one instance of each service wrapper, including the
 * ISIN APIs, COVID tests, vaccination and the ARI registry, alongside the static ModulCore shared
 * by every instance. Construction starts the PickupController, hands it to ARI and replaces the
 * static Core. Init or Initialize must then be called to configure Core and publish this object in
 * the static starter property, and Login forwards to Core. Dispose clears both statics and
 * disposes several wrappers and the PickupController. The class also offers a certificate picker
 * that writes the chosen certificate as XML into a caller stream, plus helpers that append the
 * worker's query parameters to a service URI and build an MSXML document from a string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using valvivex.isin.ari;
using valvivex.isin.ComStarters;
using valvivex.isin.logger;
using valvivex.Tools;
using valvivex.lib;
using valvivex.lib.Certificates;

namespace valvivex.isin
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("506C2437-4582-462A-BB7B-8EAF35225351")]
    public class MainComStarter : IDisposable
    {
        public static string GetVersion() => Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static string GetNameAssembly() => Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// One controller is shared with ARI in the constructor. Monitor exposes its Monitor object
        /// to COM and yields null if Pickup is null.
        /// </summary>
        public PickupController Pickup { get; private set; } = new PickupController();

        [ComVisible(true)]
        public object Monitor => Pickup?.Monitor;

        public static bool ShowErrorRequested { get; set; } = true;

        /// <summary>
        /// Core and starter are static, so every MainComStarter in the process shares them. Each
        /// constructor replaces Core with a new ModulCore, and Dispose on any instance sets both to
        /// null.
        /// </summary>
        public static ModulCore Core { get; set; }=null;
        public static MainComStarter starter { get; set; } = null;

        [ComVisible(true)]
        public ComKsrzis Ksrzis { get; } = new ComKsrzis();

        [ComVisible(true)]
        public valvivex.ocko.ComOcko Ocko { get; set; } = new valvivex.ocko.ComOcko();

        [ComVisible(true)]
        public ComIsinLekoveZadanky IsinLekoveZadanky { get; } = new ComIsinLekoveZadanky();

        [ComVisible(true)]
        public ComCovidTesty IsinCovidTesty { get; } = new ComCovidTesty();
        [ComVisible(true)]
        public ApiIsinCiselniky isinCiselniky { get; } = new ApiIsinCiselniky();
        [ComVisible(true)]
        public ApiIsinNrzp isinNrzp { get; set; } = new ApiIsinNrzp();
        [ComVisible(true)]
        public ApiIsinPacient isinPacient { get; set; } = new ApiIsinPacient();
        [ComVisible(true)]
        public ApiIsinVakcinace isinVakcinace { get; set; } = new ApiIsinVakcinace();
        [ComVisible(true)]
        public ApiIsin isinApi { get; set; } = new ApiIsin();

        [ComVisible(true)]
        public ApiRegistrAri ARI { get; set; } = new ApiRegistrAri();

        [ComVisible(true)]
        public void Login(string userId)
        {
            try
            {
                Logger.MethodAndTrace(new LoggerParams("userId", userId));
                // If Core is null because no instance exists or one was disposed, the resulting
                // NullReferenceException is logged here rather than thrown to the COM caller.
                Core.Login(userId);
            }
            catch (Exception e)
            {
                Logger.Exception(e,true);
            }

        }

        [ComVisible(true)]
        public void SetAlcatrazService(object alcatrazService)
        {
            // Only logs the object it is given; nothing is stored, and SetTokenService below
            // behaves the same way.
            Logger.MethodAndTrace(new LoggerParams("alcatrazService", alcatrazService));
        }
        [ComVisible(true)]
        public void SetTokenService(object tokenService)
        {
            Logger.MethodAndTrace(new LoggerParams("alcatrazService", tokenService));

        }

        [ComVisible(false)]
        public void Initialize(XmlElement initializeDoc)
        {
            try
            {
                Core.Initialize(initializeDoc);
                // starter is published only after Core.Initialize succeeds. On failure the
                // exception is logged and rethrown, leaving starter unchanged.
                starter = this;
            }
            catch (Exception e)
            {
                Logger.Exception(e,true);
                throw;
            }
        }
        [ComVisible(true)]
        public void Init(string initalizeDocStr)
        {
            Logger.Method(new LoggerParams("initializeDoc", initalizeDocStr));
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(initalizeDocStr);
                // Unlike Initialize, Init swallows every exception after logging it, including an
                // XmlException from malformed input, so the COM caller sees no failure either way.
                Initialize(xmlDoc.DocumentElement);
            }
            catch (Exception e)
            {
                Logger.Exception(e,true);
            }
            Logger.Result();
        }
        public MainComStarter()
        {
            // Logs Core before it is replaced, so this shows the initialization document of
            // whatever Core a previous instance left behind, or null.
            Logger.Method(new LoggerParams("initializeDoc", Core?.initializeDoc?.OuterXml?.ToString()));
            Pickup.PickupStart(2500);
            ARI.Pickup = Pickup;
            Core = new ModulCore(GetVersion()); 
            Logger.Result();
        }

        public void Dispose()
        {
            Logger.MethodAndTrace();
            // Clearing the static Core here makes Login fail on any other live instance until a
            // new instance is constructed.
            Core = null;
            IsinCovidTesty.Dispose();
            IsinLekoveZadanky.Dispose();
            isinPacient.Dispose();
            Ocko.Dispose();
            ARI.Dispose();
            Pickup.Dispose();
            starter = null;
            Logger.ResultAndTrace();
            Logger.Release();
        }
        [ComVisible(true)]
        public void SelectSuklCertificateFromLocalStore(int dlgOwner, IStream pMessageXml, IStream pReturnXml, string caption = null)
        {
            try
            {
                // Resolves the repository factory from a new ValvivexContainer and opens the local
                // repository named IsinCertificates, passing dlgOwner through unchanged.
                var certificateRepository =
                    new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>()
                    .CreateLocalCertificateRepository(dlgOwner, "IsinCertificates");
                SelectCertificateFromRepository(dlgOwner, pMessageXml, pReturnXml, certificateRepository, caption);
            }
            catch (Exception ex)
            {
                // Exceptions are handed to ValvivexContainer.FailException together with a stack
                // trace captured at this point.
                ValvivexContainer.FailException(ex, "App_DispatcherUnhandledException", new System.Diagnostics.StackTrace(true));
            }
        }
        private void SelectCertificateFromRepository(int dlgOwner, IStream pMessageXml, IStream pReturnXml, ICertificateRepository certificateRepository, string caption)
        {
            var valvivexContainer = new ValvivexContainer();

            Stream messageXmlStream = null;
            Stream returnXmlStream = null;
            bool returnAsXmlDocument = false;

            try
            {
                if (pMessageXml != null)
                {
                    messageXmlStream = valvivex.Tools.StreamAdaptor.CreateFromIStream(pMessageXml);
                }

                if (pReturnXml != null)
                {
                    // If the output IStream is an XML DOM document, the result is buffered in a
                    // MemoryStream and loaded into the document after writing. Otherwise it is
                    // written straight through a stream adaptor over the IStream.
                    if (new isin.Tools.Xml.XMLDOMDocumentManipulator(pReturnXml).IsXMLDOMDocumentSupported())
                    {
                        returnXmlStream = new MemoryStream();
                        returnAsXmlDocument = true;
                    }
                    else
                    {
                        returnXmlStream = valvivex.Tools.StreamAdaptor.CreateFromIStream(pReturnXml);
                    }
                }

                var valvivexCertificateUi = valvivexContainer.Resolve<IValvivexCertificateUI2>();

                ICertificateSelector certificateSelector = valvivexCertificateUi.CreateCertificateSelector();
                var certificateDescriptor =
                valvivexCertificateUi.SelectCertificateFromRepository(new IntPtr(dlgOwner), null, certificateSelector,
                    certificateRepository, caption);

                var stream = returnXmlStream;
                // UTF8Encoding(false) writes UTF-8 without a byte order mark.
                var settings = new XmlWriterSettings() { Encoding = new System.Text.UTF8Encoding(false) };
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    writer.WriteStartElement("SelectCertificateFromServerStoreResult");
                    // When no certificate is selected and the descriptor is null, the output is
                    // just an empty SelectCertificateFromServerStoreResult element.
                    if (certificateDescriptor != null)
                    {
                        writer.WriteStartElement("SelectedCertificate");
                        writer.WriteElementString("EnhancedKeyUsage", certificateDescriptor.EnhancedKeyUsage);
                        writer.WriteElementString("FriendlyName", certificateDescriptor.FriendlyName);
                        writer.WriteElementString("HasPrivateKey", XmlConvert.ToString(certificateDescriptor.HasPrivateKey));
                        writer.WriteElementString("Issuer", certificateDescriptor.Issuer);
                        writer.WriteElementString("KeyUsage", certificateDescriptor.KeyUsage);
                        // Dates use the round-trip "o" format, which keeps full precision and the
                        // offset or kind information.
                        writer.WriteElementString("NotAfter", certificateDescriptor.NotAfter.ToString("o"));
                        writer.WriteElementString("NotBefore", certificateDescriptor.NotBefore.ToString("o"));
                        writer.WriteElementString("SerialNumber", certificateDescriptor.SerialNumber);
                        writer.WriteElementString("Subject", certificateDescriptor.Subject);
                        writer.WriteElementString("Thumbprint", certificateDescriptor.Thumbprint);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                returnXmlStream.Flush();

                // The using block has already closed the writer, so the buffer holds the complete
                // document before it is copied into the DOM.
                if (returnAsXmlDocument)
                {
                    var buffer = ((MemoryStream)returnXmlStream).ToArray();
                    new isin.Tools.Xml.XMLDOMDocumentManipulator(pReturnXml).SaveToXMLDOMDocument(buffer);
                }
            }

            finally
            {
                // Both streams are disposed even if selection or writing throws.
                messageXmlStream?.Dispose();
                returnXmlStream?.Dispose();
            }
        }
        #region SendToService prototypy
        /// <summary>
        /// Reads the worker fields from the user XML and appends them to baseUri with
        /// UrlBuilder.AppendParam. At least one of pracovnikNrzpCislo and pracovnikRodneCislo must
        /// be non-empty, or ArgumentException is thrown; when both are present, only
        /// pracovnikNrzpCislo is sent. pracovnikTitul is sent under the name pracovnikTitulPred,
        /// and pcz is the only field appended with the last argument true.
        /// </summary>
        [ComVisible(false)]
        public static string AppendUriOnPracovnik(string baseUri, string userXml)
        {
            using (var reader = new ReaderXml(userXml))
            {
                string pracovnikNrzpCislo = reader.XmlValue("pracovnikNrzpCislo");
                string pracovnikRodneCislo = reader.XmlValue("pracovnikRodneCislo");
                string pracovnikJmeno = reader.XmlValue("pracovnikJmeno");
                string pracovnikPrijmeni = reader.XmlValue("pracovnikPrijmeni");
                string pracovnikTitul = reader.XmlValue("pracovnikTitul");
                string pracovnikTitulZa = reader.XmlValue("pracovnikTitulZa");
                string pcz = reader.XmlValue("pcz");

                if (string.IsNullOrEmpty(pracovnikNrzpCislo) && string.IsNullOrEmpty(pracovnikRodneCislo))
                {
                    throw new ArgumentException("Element pracovnikNrzpCislo or pracovnikRodneCislo musí být uvedený.");
                }

                if (!string.IsNullOrEmpty(pracovnikNrzpCislo))
                {
                    UrlBuilder.AppendParam(ref baseUri, "pracovnikNrzpCislo", pracovnikNrzpCislo, false);
                }
                else if (!string.IsNullOrEmpty(pracovnikRodneCislo))
                {
                    UrlBuilder.AppendParam(ref baseUri, "pracovnikRodneCislo", pracovnikRodneCislo, false);
                }
                UrlBuilder.AppendParam(ref baseUri, "pracovnikJmeno", pracovnikJmeno, false);
                UrlBuilder.AppendParam(ref baseUri, "pracovnikPrijmeni", pracovnikPrijmeni, false);
                UrlBuilder.AppendParam(ref baseUri, "pracovnikTitulPred", pracovnikTitul, false);
                UrlBuilder.AppendParam(ref baseUri, "pracovnikTitulZa", pracovnikTitulZa, false);
                UrlBuilder.AppendParam(ref baseUri, "pcz", pcz, true);
                return baseUri;
            }
        }

        /// <summary>
        /// Creates an MSXML 6.0 DOMDocument through its ProgID and returns it cast to IStream. A
        /// null or empty source returns the empty document.
        /// </summary>
        public static IStream fromString(string source)
        {
            IStream stream = null;
            var documentType = Type.GetTypeFromProgID("Msxml2.DOMDocument.6.0");
            stream = Activator.CreateInstance(documentType) as IStream;
            if (!string.IsNullOrEmpty(source))
            {
                // The source is first parsed by XmlDocument with no XmlResolver, so external
                // resources are not fetched and malformed input throws XmlException before MSXML
                // sees it. The re-serialized OuterXml is then passed to loadXML by late binding.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(source);
                documentType.InvokeMember("loadXML",
                    BindingFlags.InvokeMethod,
                    null,
                    stream,
                    new string[] { doc.OuterXml });
            }
            return stream;
        }
        #endregion prototypy
    }
}
