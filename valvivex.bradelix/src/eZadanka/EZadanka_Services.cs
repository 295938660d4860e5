/*
 * Exposes the e-request operations to COM clients as pairs of methods. The Xml variant of each
 * pair reads config and request from COM IStreams and writes the answer into a response stream.
 * The Str variant takes strings and returns the answer through an out string. Every pair except
 * the change pair hands its arguments unchanged to ServiceManager.StartService with the EZ module
 * and one ServicesEnum value, and returns the integer that call produces. The change pair contacts
 * no service: it serializes a NotSupportedException into the response and returns a fixed code.
 * Apart from the Disposing flag and the Async instance that Dispose releases, the object keeps
 * nothing between calls.
 */
namespace valvivex.bradelix.eZadanka
{
    using System.Runtime.InteropServices;
    using valvivex.bradelix.Helpers;
    using valvivex.bradelix.logger;
    using valvivex.bradelix.Modules;

    /// <summary>
    /// GUID interface lze pouzit pokud se nezda vytvorit objekt
    /// funkce pouzivaji strukturované typy, nevracî interface, pouze HRESULT
    /// interface by mel stateless, neukldat do nej nic!
    /// MUSI saskládat v TLB presne ve vsech typech poradi funkci, jinak klient dostane spatny interface!
    /// </summary>
    [ComVisible(true), Guid("AC617F70-018B-4854-9A5D-F02EBA79FCD0")]
    public class EZadanka_Services : System.IDisposable
    {
        /// <summary>
        /// Message placed into the NotSupportedException by both change stubs. The embedded newline
        /// separates the statement that the change operation is unavailable from the suggested
        /// replacement steps: cancel the request, then create a new one.
        /// </summary>
        internal const string c_zmenitNepodporovanoText = "Operace změny žádanky již není dostupná.\nNáhradní postup: stornujte původní žádanku a založte novou.";
        /// <summary>
        /// Returned by both change stubs in place of a StartService result, so a caller gets the
        /// same value from the stream and the string variant.
        /// </summary>
        private const int c_zmenitNepodporovanoKod = 410;

        /// <summary>
        /// Indikator, že je objekt právě uklízen. Upozorňuje, že nejsou zaručeny nadále podmínky pro jeho regulérní použití. Slouží pro výlučné potřeby nejistého ukončení objektu. Pokud se Dispose nevola a sam releasuje pak disposing zustava na false
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        /// <summary>
        /// EZ asynchronni casti
        /// </summary>
        [ComVisible(true)]
        public EZadanka_ServicesAsync Async { get; set; } = new EZadanka_ServicesAsync();

        /// <summary>
        /// Konstruktor zaznamenava do logu
        /// </summary>
        public EZadanka_Services()
        {
            // Logs entry with the ComStarter.ssIntf.Enabled flag. No other setup happens here,
            // because each operation builds its work inside ServiceManager.
            logger.Logger.Method(ComStarter.ssIntf.Enabled);
        }

        /// <summary>
        /// Uvolnuje vsechny suroveho C prostredku pouzite pokazde, pokud se da ale do destruktoru nesahej
        /// </summary>
        public void Dispose()
        {
            // Guards against a second Dispose. Once the flag is set, later calls return at once,
            // so Async is not disposed twice.
            if (Disposing)
            {
                return;
            }

            // Set before Async.Dispose, so a reentrant Dispose triggered while the asynchronous
            // part shuts down hits the guard above. If the object is released without Dispose, the
            // flag stays false.
            Disposing = true;

            // ukoncit subtasky a asynchronni casti
            Async.Dispose();

            // Result is logged only on the first, effective Dispose, because the early return
            // above skips it.
            logger.Logger.Result(ComStarter.ssIntf.Enabled);
        }

        // Public methods (in the order defined in TLB) use Sync service call

        /// <summary>
        /// POST DTO_Zadanka_Vyhledat
        /// </summary>
        [ComVisible(true)]
        public int VyhledatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The three streams pass straight through. The service pipeline writes into response,
            // and the integer it returns becomes this method's result.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Vyhledat
        /// </summary>
        [ComVisible(true)]
        public int VyhledatStr(string config, string pozadavek, out string response)
        {
            // String variant of the same search. StartService fills response through the out
            // parameter.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VyhledatAktivni
        /// </summary>
        [ComVisible(true)]
        public int VyhledatAktivniXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Same delegation as VyhledatXml with the ZADANKA_VYHLEDAT_AKTIVNI service value.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VyhledatAktivni
        /// </summary>
        [ComVisible(true)]
        public int VyhledatAktivniStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_VYHLEDAT_AKTIVNI.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYHLEDAT_AKTIVNI, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Ulozit
        /// </summary>
        [ComVisible(true)]
        public int ZalozitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Maps to ZADANKA_ULOZIT, the service value assigned to Service_Zadanka_Ulozit, whose
            // request parsing also resolves a FHIR bundle.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_ULOZIT, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Ulozit
        /// </summary>
        [ComVisible(true)]
        public int ZalozitStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_ULOZIT; the same bundle resolution applies.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_ULOZIT, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Upravit (stub)
        /// </summary>
        [System.Obsolete("Operace není v API eŽádanky v2 podporována.")]
        [ComVisible(true)]
        public int ZmenitXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Logs entry, then stops: neither config nor pozadavek is read.
            logger.Logger.Method(ComStarter.ssIntf.Enabled);
            // The exception is only created, never thrown. The COM caller receives its text in the
            // response stream rather than as a failure raised from the call.
            var ex = new System.NotSupportedException(c_zmenitNepodporovanoText);
            logger.Logger.Exception(ex, false);
            // The using block disposes ExceptionWriter once its XML has been copied into the
            // response.
            using (ExceptionWriter writer = new ExceptionWriter(ex))
            {
                // Writes the serialized exception into the caller's response stream before the
                // code is returned.
                ConverterAdapter.ToIStream(response, writer.ToXml().OuterXml);
            }

            // Removing or moving this method would shift the positions of all methods after it,
            // which the class summary requires to match the TLB order.
            return c_zmenitNepodporovanoKod;
        }

        /// <summary>
        /// POST DTO_Zadanka_Upravit (stub)
        /// </summary>
        [System.Obsolete("Operace není v API eŽádanky v2 podporována.")]
        [ComVisible(true)]
        public int ZmenitStr(string config, string pozadavek, out string response)
        {
            // Same stub as ZmenitXml for string callers; config and pozadavek are ignored.
            logger.Logger.Method(ComStarter.ssIntf.Enabled);
            var ex = new System.NotSupportedException(c_zmenitNepodporovanoText);
            logger.Logger.Exception(ex, false);
            using (ExceptionWriter writer = new ExceptionWriter(ex))
            {
                // The out parameter is assigned inside the using block, so the XML text is taken
                // before the writer is disposed.
                response = writer.ToXml().OuterXml;
            }

            return c_zmenitNepodporovanoKod;
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int StornovatXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_STORNOVAT.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_STORNOVAT, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int StornovatStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_STORNOVAT.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_STORNOVAT, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int PrijmoutXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_PRIJMOUT.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_PRIJMOUT, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int PrijmoutStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_PRIJMOUT.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_PRIJMOUT, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Vyrid
        /// </summary>
        [ComVisible(true)]
        public int VyriditXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_VYRID.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYRID, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Vyrid
        /// </summary>
        [ComVisible(true)]
        public int VyriditStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_VYRID.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VYRID, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int NacistXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_NACIST.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_NACIST, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int NacistStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_NACIST.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_NACIST, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Neproveditelnost
        /// </summary>
        [ComVisible(true)]
        public int ZaznacNeproveditelnostXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_ZAZNAC_NEPROVEDITELNOST.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_Neproveditelnost
        /// </summary>
        [ComVisible(true)]
        public int ZaznacNeproveditelnostStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_ZAZNAC_NEPROVEDITELNOST.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_ZAZNAC_NEPROVEDITELNOST, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int VratitDoObehuXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_VRAT_DO_OBEHU.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VRAT_DO_OBEHU, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_VratDoObehu
        /// </summary>
        [ComVisible(true)]
        public int VratitDoObehuStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_VRAT_DO_OBEHU.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_VRAT_DO_OBEHU, config, pozadavek, out response);
        }

        /// <summary>
        /// POST DTO_Zadanka_DokumentPdf
        /// </summary>
        [ComVisible(true)]
        public int PdfXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream pozadavek,
            System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // Delegates with ZADANKA_PDF. The result is written into response the same way as for
            // the other operations.
            return ServiceManager
                .StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_PDF, config, pozadavek, response);
        }

        /// <summary>
        /// POST DTO_Zadanka_DokumentPdf
        /// </summary>
        [ComVisible(true)]
        public int PdfStr(string config, string pozadavek, out string response)
        {
            // String variant for ZADANKA_PDF; the result arrives in the out string.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_PDF, config, pozadavek, out response);
        }

        /// <summary>
        /// GET DTO_Common_Health
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckXml(System.Runtime.InteropServices.ComTypes.IStream config, System.Runtime.InteropServices.ComTypes.IStream response)
        {
            // The health check has no request body. A null typed as IStream fills the request
            // slot, keeping the call on the same StartService overload as the other stream
            // methods.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_HEALTH_CHECK, config, (System.Runtime.InteropServices.ComTypes.IStream)null, response);
        }

        /// <summary>
        /// GET DTO_Common_Health
        /// </summary>
        [ComVisible(true)]
        public int HealthCheckStr(string config, out string response)
        {
            // Same as HealthCheckXml, with a null string in the request slot to match the string
            // overload.
            return ServiceManager.StartService(ModulesEnum.EZ, ServicesEnum.ZADANKA_HEALTH_CHECK, config, (string)null, out response);
        }
    }
}
