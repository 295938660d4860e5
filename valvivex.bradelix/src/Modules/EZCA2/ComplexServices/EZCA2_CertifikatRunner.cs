/*
 * Drives a certificate request through four server calls in a fixed order on a background task. It
 * creates the request and gets its iczid, polls the request state until it completes, reads the
 * certificate detail for its serial number, validity and issuer, then downloads the base64 PFX and
 * writes it to a temp folder, named by its hash. Every call goes through
 * ServiceManager.StartService with a config copy that hides the service's own wait form, while
 * progress text goes to the shared WaitFormFactory. Each failure is logged and thrown with the raw
 * server response as the inner exception, and cancellation is checked before and after each call.
 */
using valvivex.bradelix.Common;
using valvivex.bradelix.Forms;
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.IO;

namespace valvivex.bradelix.Modules.EZCA2.ComplexServices
{
    /// <summary>
    /// Řídí celý workflow založení a stažení nového certifikátu.
    /// </summary>
    [ComVisible(false)]
    internal class EZCA2_CertifikatRunner
    {
        /// <summary>
        /// Server state names. PollingStavu compares the reply's stav case-insensitively with
        /// c_stavDokonceno to recognise a finished certificate.
        /// </summary>
        const string c_stavPrijato = "Prijato";
        const string c_stavZpracovavaSe = "ZpracovavaSe";
        const string c_stavDokonceno = "ok";
        const string c_stavChyba = "Chyba";
        const string c_stavFatalniChyba = "FatalniChyba";

        /// <summary>
        /// With 2000 ms between polls and 200 iterations, PollingStavu waits about 400 seconds plus
        /// call time before asking the user whether to keep waiting.
        /// </summary>
        const int c_pollingIntervalMs = 2000;
        const int c_maxPollingIteraci = 200;
        /// <summary>
        /// Relative folder that UlozPfx appends to Path.GetTempPath(); downloaded .pfx files are
        /// written there.
        /// </summary>
        const string c_pfxAdresar = @"VALVIVEX\BRADELIX\EZCA2";

        private string config { get; set; }
        private string configBezWaitForm { get; set; }
        private string pozadavek { get; set; }
        /// <summary>
        /// Password read from the heslo element of the request XML. It is an empty string when the
        /// request fails IsXml or has no heslo element, and the request is parsed again on every
        /// read.
        /// </summary>
        private string zadaneHeslo
        {
            get
            {
                if (!pozadavek.IsXml())
                {
                    return string.Empty;
                }
                return XElement.Parse(pozadavek)
                    .Element("heslo")?.Value
                    ?? string.Empty;
            }
        }
        private ServicesEnum prvniSluzba { get; set; }
        private WaitFormFactory wait { get; set; }
        /// <summary>
        /// Counts poll replies that contain neither stav nor kod since the last reset. DoIt zeroes
        /// it before polling, and each new or inprogress reply zeroes it again.
        /// </summary>
        public int errorCounter { get; private set; }
        /// <summary>
        /// PollingStavu throws when errorCounter reaches this value, that is, on the third empty
        /// reply without an intervening reset.
        /// </summary>
        int c_MaxErrors = 3;

        /// <summary>
        /// Stores the request and the first service to call, and prepares a second serialized
        /// config that every service call in the workflow uses.
        /// </summary>
        public EZCA2_CertifikatRunner(string config, string pozadavek, ServicesEnum prvniSluzba, WaitFormFactory wait)
        {
            this.config = config;
            this.pozadavek = pozadavek;
            this.prvniSluzba = prvniSluzba;
            this.wait = wait;

            var contractConfig = new ContractConfig(config).ConfigServer;
            // The service's own wait form is hidden because progress goes through the shared
            // WaitFormFactory, and each single call may take up to 120000 ms.
            contractConfig.WaitForm.Show = false;
            contractConfig.Timeout = 120000;
            configBezWaitForm = SerializujConfig(contractConfig);
        }

        /// <summary>
        /// Runs DoIt on a dedicated long-running thread, because the polling loop blocks on the
        /// token's wait handle for minutes. If the token is already cancelled, the task ends
        /// cancelled without running.
        /// </summary>
        public Task<EZCA2_CertifikatResult> RunAsync(CancellationToken token)
        {
            return Task.Factory.StartNew(() =>
            {
                return DoIt(token);
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// The steps must run in this order: the iczid from the first call feeds polling and the
        /// detail query, and the serial number from the detail feeds the download. Any step throws
        /// on failure, so no partial result is returned.
        /// </summary>
        private EZCA2_CertifikatResult DoIt(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            wait.SetMessage("Založení požadavku na vytvoření nového certifikátu...");
            var iczId = ZalozPozadavek(token);

            wait.SetMessage("Probíhá vygenerování certifikátu...");
            // Reset so that empty-reply counts from an earlier run of this instance cannot carry
            // into the new polling.
            errorCounter = 0;
            PollingStavu(iczId, token);

            wait.SetMessage("Načítám informace o novém certifikátu...");
            var sn = ZiskejDetail(iczId, out string platnostOd, out string platnostDo, out string issuer, token);

            wait.SetMessage("Stahuji nový certifikát...");
            var souborCesta = StahniCertifikat(sn, token, out string hash);

            // DatumStazeni is local time without an offset, and the password comes from the
            // request, not from the server.
            return new EZCA2_CertifikatResult
            {
                IczId = iczId,
                SouborCesta = souborCesta,
                Hash = hash,
                SerioveCislo = sn,
                Issuer = issuer,
                PlatnostOd = platnostOd,
                PlatnostDo = platnostDo,
                DatumStazeni = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                HeslokCertifikatu = zadaneHeslo
            };
        }

        #region Workflow kroky

        /// <summary>
        /// Vrací id requestu (iczid). 
        /// </summary>
        private string ZalozPozadavek(CancellationToken token)
        {
            // Sends the original request to the service chosen by prvniSluzba and returns the
            // iczid from the reply.
            token.ThrowIfCancellationRequested();
            var ret = ServiceManager.StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    prvniSluzba,
                    configBezWaitForm,
                    pozadavek,
                    out string response);
            token.ThrowIfCancellationRequested();
            switch (ret)
            {
                // Both 0 and 201 count as success; any other code is logged and thrown with the
                // raw response as the inner exception.
                case 0:
                case 201:
                    // Tag names are lowercased first, so iczid is found whatever case the server
                    // uses; only direct children of the root are searched.
                    var xmlResponse = XElement.Parse(response.TagNameToLower());
                    var iczId = xmlResponse.Element("iczid")?.Value;
                    if (string.IsNullOrEmpty(iczId))
                    {
                        var exInvalidOperation2 = new InvalidOperationException("[BRADELIX] Server MZČR nevrátil identifikátor požadavku.", new Exception(response));
                        Logger.Exception(exInvalidOperation2, false);
                        throw exInvalidOperation2;
                    }
                    return iczId;

                default:
                    var exInvalidOperation1 = new InvalidOperationException("[BRADELIX] Nepodařilo se založit požadavek na certifikát.", new Exception(response));
                    Logger.Exception(exInvalidOperation1, false);
                    throw exInvalidOperation1;
            }
        }

        /// <summary>
        /// Polls EZCA2_SPRAVA_STAV with the iczid until the server reports completion or an error
        /// state, or the iteration budget runs out. It returns normally only on completion, and
        /// every other exit throws.
        /// </summary>
        private void PollingStavu(string iczId, CancellationToken token)
        {
            // The state query body, a data element with an iczid child, is built once and reused
            // for every poll.
            var dataStav = SerializujStavData(iczId);
            for (int i = 0; i < c_maxPollingIteraci; i++)
            {
                // Waits the interval before each call, including the first. Cancellation ends the
                // wait early, and the next line then throws OperationCanceledException.
                token.WaitHandle.WaitOne(c_pollingIntervalMs);
                token.ThrowIfCancellationRequested();

                var ret = ServiceManager.StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_STAV,
                    configBezWaitForm,
                    dataStav,
                    out string response);
                token.ThrowIfCancellationRequested();

                // Only 0 and 200 count as a usable reply; any other code stops polling with an
                // exception.
                switch (ret)
                {
                    case 0:
                    case 200:
                        break;
                    default:
                        var exInvalidOperation = new InvalidOperationException("[BRADELIX] Nepodařilo se získat stav zpracování certifikátu ze serveru MZČR.", new Exception(response));
                        Logger.Exception(exInvalidOperation, false);
                        throw exInvalidOperation;
                }

                // Reads stav and kod under stavpozadavku; kod becomes null when its element is
                // missing.
                var xmlResponse = XElement.Parse(response.TagNameToLower());
                var stav = xmlResponse.XPathSelectElement("stavpozadavku/stav")?.Value;
                var stavkod = xmlResponse.XPathSelectElement("stavpozadavku/kod")?.Value.ToInt();
                // A reply with neither value is not fatal at once: it is counted and polling goes
                // on until the third such reply throws. On the last iteration, the continue here
                // ends the loop and leads straight to the timeout, without the prompt.
                if (stav.IsNullOrEmpty() && !stavkod.HasValue)
                {
                    errorCounter++;

                    if (errorCounter >= c_MaxErrors)
                    {
                        var exInvalidOperation = new InvalidOperationException("[BRADELIX] Odpověď serveru o stavu zpracování neobsahuje o tomto stavu.", new Exception(response));
                        Logger.Exception(exInvalidOperation, false);
                        throw exInvalidOperation;
                    }
                    continue;
                }

                // The states new and inprogress mean the request is still being processed, so the
                // counter is reset and polling goes on. On the last iteration, control instead
                // falls through to the prompt below.
                if (string.Equals(stav, "new", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(stav, "inprogress", StringComparison.OrdinalIgnoreCase))
                {
                    errorCounter = 0;
                    if (i < c_maxPollingIteraci - 1)
                    {
                        continue;
                    }
                }

                // Codes 1101 and 1102, or the error and fatalerror states, end the run; a null kod
                // never matches these comparisons.
                if (stavkod == 1101 || stavkod == 1102 ||
                    string.Equals(stav, "error", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(stav, "fatalerror", StringComparison.OrdinalIgnoreCase))
                {
                    var exInvalidOperation = new InvalidOperationException("[BRADELIX] Zpracování požadavku skončilo na serveru MZČR chybou.", new Exception(response));
                    Logger.Exception(exInvalidOperation, false);
                    throw exInvalidOperation;
                }
                else if (stavkod.HasValue && stavkod.Value == 2101)
                {
                    // kod 2101 and kod 2102 stop polling with the revoked message and the
                    // already-downloaded message respectively.
                    var exInvalidOperation = new InvalidOperationException("[BRADELIX] Certifikát je již revokovaný (zneplatněný).", new Exception(response));
                    Logger.Exception(exInvalidOperation, false);
                    throw exInvalidOperation;
                }
                else if (stavkod.HasValue && stavkod.Value == 2102)
                {
                    var exInvalidOperation = new InvalidOperationException("[BRADELIX] Certifikát byl již stažen.", new Exception(response));
                    Logger.Exception(exInvalidOperation, false);
                    throw exInvalidOperation;
                }
                else if ((stavkod.HasValue && stavkod.Value == 2103) || string.Equals(stav, c_stavDokonceno, StringComparison.OrdinalIgnoreCase))
                {
                    // kod 2103, or a stav equal to c_stavDokonceno, is the only normal exit. Any
                    // other state before the last iteration matches no branch and simply loops.
                    return;
                }
                else if (i == c_maxPollingIteraci - 1 &&
                    MessageBox.Show("Zpracování certifikátu trvá déle než obvykle.\nChcete dále čekat na jeho vygenerování?",
                        "Čekání na certifikát", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Answering Yes restarts part of the count: the loop increment turns 100 into
                    // 101, giving polls 101 to 199. That is 99 more polls, about 198 seconds,
                    // before the question is asked again. Answering No lets the loop end, and the
                    // timeout below is thrown.
                    i = 100;
                }
            }

            // Reached when the user declines to keep waiting, or when the last iteration ended on
            // an empty reply.
            var exTimeout = new System.TimeoutException("Zpracování certifikátu nebylo dokončeno ve vyhrazeném časovém období.");
            Logger.Exception(exTimeout, false);
            throw exTimeout;
        }

        /// <summary>
        /// Queries EZCA2_SPRAVA_DETAIL for the iczid and returns the serial number, handing the
        /// validity dates and issuer back through out parameters.
        /// </summary>
        private string ZiskejDetail(string iczId, out string platnostOd, out string platnostDo, out string issuer, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var dataDetail = SerializujDetailData(iczId);
            var ret = ServiceManager.StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_DETAIL,
                    configBezWaitForm,
                    dataDetail,
                    out string response);
            token.ThrowIfCancellationRequested();
            switch (ret)
            {
                case 0:
                case 200:
                    var xmlResponse = XElement.Parse(response.TagNameToLower());
                    var sn = xmlResponse.XPathSelectElement(".//*/seriovecislo")?.Value;
                    if (sn.IsNullOrEmpty())
                    {
                        var exInvalidOperation = new InvalidOperationException("[BRADELIX] Načtené informace neobsahují sériové číslo certifikátu.", new Exception(response));
                        Logger.Exception(exInvalidOperation, false);
                        throw exInvalidOperation;
                    }
                    // Missing validity or issuer values become empty strings; only a missing
                    // serial number is an error.
                    platnostOd = xmlResponse.XPathSelectElement(".//*/platnostod")?.Value ?? string.Empty;
                    platnostDo = xmlResponse.XPathSelectElement(".//*/platnostdo")?.Value ?? string.Empty;
                    issuer = xmlResponse.XPathSelectElement(".//*/vydavatelcertifikatu")?.Value ?? string.Empty;
                    return sn;
                default:
                    var exInvalidOperation2 = new InvalidOperationException("[BRADELIX] Neporařilo se získat informace o certifikátu ze serveru MZČR.", new Exception(response));
                    Logger.Exception(exInvalidOperation2, false);
                    throw exInvalidOperation2;
            }
        }

        /// <summary>
        /// Calls EZCA2_SPRAVA_STAHNOUT for the serial number, decodes the base64 data element and
        /// saves it through UlozPfx. It returns the file path and passes the server's hash out.
        /// </summary>
        private string StahniCertifikat(string serioveCislo, CancellationToken token, out string hash)
        {
            token.ThrowIfCancellationRequested();
            var dataStahnout = SerializujStahnoutData(serioveCislo);
            var ret = ServiceManager.StartService(
                    ModulesEnum.EZCA2_SPRAVA,
                    ServicesEnum.EZCA2_SPRAVA_STAHNOUT,
                    configBezWaitForm,
                    dataStahnout,
                    out string response);

            token.ThrowIfCancellationRequested();
            switch (ret)
            {
                case 0:
                case 200:
                    var xmlResponse = XElement.Parse(response.TagNameToLower());
                    // XElement.Parse either returns an element or throws, so this check catches a
                    // root with no content, such as a self-closing one.
                    if (xmlResponse == null || xmlResponse.IsEmpty)
                    {
                        var exInvalidOperation3 = new InvalidOperationException("Stažení certifikátu se nezdařilo, odpověď serveru je prázdná.", new Exception(response));
                        Logger.Exception(exInvalidOperation3, false);
                        throw exInvalidOperation3;
                    }
                    var data = xmlResponse.XPathSelectElement(".//*/data")?.Value ?? string.Empty;
                    hash = xmlResponse.XPathSelectElement(".//*/hash")?.Value ?? string.Empty;

                    // Both data and hash are required. The hash becomes the file name, so a
                    // missing hash stops the run before anything is written.
                    if (string.IsNullOrEmpty(data))
                    {
                        var exInvalidOperation1 = new InvalidOperationException("Stažení certifikátu se nezdařilo, certifikát chybí.", new Exception(response));
                        Logger.Exception(exInvalidOperation1, false);
                        throw exInvalidOperation1;
                    }

                    if (string.IsNullOrEmpty(hash))
                    {
                        var exInvalidOperation = new InvalidOperationException("Stažení certifikátu se nezdařilo, chybí kontrolní součet pro kontrolu.", new Exception(response));
                        Logger.Exception(exInvalidOperation, false);
                        throw exInvalidOperation;
                    }

                    // An invalid base64 string makes Convert.FromBase64String throw
                    // FormatException, which propagates to SpustitWorkflow like the other
                    // failures.
                    var pfxBytes = Convert.FromBase64String(data);
                    return UlozPfx(hash, pfxBytes);
                default:
                    var exInvalidOperation2 = new InvalidOperationException("Nepodařilo se stáhnout certifikát ze serveru MZČR.", new Exception(response));
                    Logger.Exception(exInvalidOperation2, false);
                    throw exInvalidOperation2;
            }
        }

        /// <summary>
        /// Writes the PFX bytes as &lt;hash&gt;.pfx into the directory that Adresar resolves from
        /// the temp path and c_pfxAdresar, and returns the path that Soubor reports.
        /// </summary>
        private string UlozPfx(string hash, byte[] pfxBytes)
        {
            var dirInfo = new Adresar(true, false, new string[]
            {
                Path.GetTempPath(),
                c_pfxAdresar
            });

            // The directory is normalised and given exactly one trailing separator, so the prefix
            // test cannot accept a sibling folder whose name only begins the same way, such as
            // EZCA2x.
            var adresar = Path.GetFullPath(dirInfo.DirectoryName)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var cilovaCesta = Path.GetFullPath(Path.Combine(dirInfo.DirectoryName, hash + ".pfx"));
            // The hash comes from the server and is used as a file name. A value with .. or
            // separators that resolves outside the directory, for example ..\x resolving to the
            // parent folder, is rejected.
            if (!cilovaCesta.StartsWith(adresar, StringComparison.OrdinalIgnoreCase))
            {
                var exInvalidOperation = new InvalidOperationException("Stažení certifikátu se nezdařilo, název souboru certifikátu je neplatný.", new Exception(hash));
                Logger.Exception(exInvalidOperation, false);
                throw exInvalidOperation;
            }

            var file = new Soubor(new[] { dirInfo.DirectoryName, hash + ".pfx" });
            file.AutoSave = true;
            file.Value = pfxBytes;
            return file.FileName;
        }

        #endregion

        #region Serializace requestů

        /// <summary>
        /// Serializes with the runtime type, so the members of a derived config class are kept.
        /// </summary>
        private string SerializujConfig(IContractConfig contractConfig)
        {
            var serializer = new XmlSerializer(contractConfig.GetType());
            using (var writer = new System.IO.StringWriter())
            {
                serializer.Serialize(writer, contractConfig);
                return writer.ToString();
            }
        }

        /// <summary>
        /// SerializujStavData and SerializujDetailData build the same body, a data element with an
        /// iczid child. SerializujStahnoutData uses seriovecislo instead, and XElement escapes the
        /// values.
        /// </summary>
        private string SerializujStavData(string iczId)
        {
            return new XElement("data",
                new XElement("iczid", iczId)).ToString();
        }

        private string SerializujDetailData(string iczId)
        {
            return new XElement("data",
                new XElement("iczid", iczId)).ToString();
        }

        private string SerializujStahnoutData(string serioveCislo)
        {
            return new XElement("data",
                new XElement("seriovecislo", serioveCislo)).ToString();
        }

        #endregion
    }
}
