/*
 * COM entry point that runs the certificate workflow behind a modal wait form and turns its
 * outcome into an XML string. SpustitWorkflow starts EZCA2_CertifikatRunner on a background task
 * tied to the wait form's cancellation token and closes the form when the task ends. It then reads
 * the result: a vysledek element on success, a chyba element on cancellation, or ExceptionWriter's
 * XML for other errors.
 */
using valvivex.bradelix.Helpers;
using valvivex.bradelix.Interfaces;
using valvivex.bradelix.logger;
using valvivex.bradelix.Modules.EZCA2.ComplexServices;
using valvivex.bradelix.Modules.EZCA2.Data.SpravaCertifikatu;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using valvivex.bradelix.Forms;
using valvivex.bradelix.Common;
using System.Data.Common;

namespace valvivex.bradelix.Modules.EZCA2.ComplexServices
{
    /// <summary>
    /// Disposable volaný z COM klienta. Spouští generování certifikátu
    /// a blokuje do jeho dokončení. Cancellation nastane v případě zavření WaitFormu.
    /// Vrací XML s cestou k .pfx a jeho otisk (hash) v rámci vysledek,
    /// případně chyba s popisem příčiny.
    /// </summary>
    [ComVisible(true),
    Guid("A3F2D8B1-74CE-4A5F-9E2D-1B6C3F7A8E04")]
    public class EZCA2_CertifikatWorkflow
    {
        [ComVisible(false)]
        public bool Disposing { get; private set; }

        public EZCA2_CertifikatWorkflow()
        {
            Logger.Method(ComStarter.ssDebugLogOn);
        }

        /// <summary>
        /// Only the first call sets Disposing and logs; later calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            Logger.Result(ComStarter.ssDebugLogOn);
        }

        /// <summary>
        /// Spustí celý workflow generování certifikátu. Vrací XML vysledek,
        /// případně chyba s popisem příčiny. Po dokončení se zavře WaitForm.
        /// </summary>
        public string SpustitWorkflow(string config, string pozadavek, ServicesEnum prvniSluzba)
        {
            // This config, with the wait form shown and a 60000 ms timeout, drives only the
            // WaitFormFactory. The runner receives the original config and builds its own copy
            // without a wait form.
            var serverConfig = new ContractConfig(config).ConfigServer;
            serverConfig.WaitForm.Show = true;
            serverConfig.Timeout = 60000;

            using (var wait = new WaitFormFactory(serverConfig))
            {
                var runner = new EZCA2_CertifikatRunner(config, pozadavek, prvniSluzba, wait);

                // The runner's token comes from the wait form's token source, so closing the form
                // is what cancels the run.
                var cesta = runner.RunAsync(wait.tokenSource.Token);

                // The continuation runs however the task ends, including faults and cancellation,
                // so the dialog is closed in every case.
                cesta.ContinueWith(_ =>
                {
                    wait.Close();
                }, TaskScheduler.Default);

                // If the user closes the dialog first, the token is cancelled, and GetResult below
                // waits until the task has observed the cancellation.
                wait.ShowDialogDelay(cesta, 0);

                try
                {
                    // GetResult rethrows the task's own exception rather than an
                    // AggregateException, which lets the catch blocks below match
                    // OperationCanceledException directly.
                    var vysledek = cesta.GetAwaiter().GetResult();
                    return SerializujVysledek(vysledek);
                }
                catch (OperationCanceledException exCancelled)
                {
                    Logger.Exception(exCancelled, false);
                    return SerializujChybu("Generování nového certifikátu zrušena uživatelem.");
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, false);
                    // ExceptionWriter's XML is preferred; when ToXml yields nothing, a plain chyba
                    // element with the exception message is returned instead.
                    using (var writer = new ExceptionWriter(ex))
                    {
                        return writer.ToXml()?.OuterXml
                            ?? SerializujChybu(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Only these seven properties reach the COM caller; IczId and the password stay in the
        /// result object.
        /// </summary>
        private string SerializujVysledek(EZCA2_CertifikatResult vysledek)
        {
            return new XElement("vysledek",
                new XElement("souborCesta", vysledek.SouborCesta),
                new XElement("hash", vysledek.Hash),
                new XElement("serioveCislo", vysledek.SerioveCislo),
                new XElement("issuer", vysledek.Issuer),
                new XElement("platnostOd", vysledek.PlatnostOd),
                new XElement("platnostDo", vysledek.PlatnostDo),
                new XElement("datumStazeni", vysledek.DatumStazeni)
            ).ToString();
        }

        private string SerializujChybu(string zprava)
        {
            return new XElement("chyba",
                new XElement("zprava", zprava)
            ).ToString();
        }
    }
}
