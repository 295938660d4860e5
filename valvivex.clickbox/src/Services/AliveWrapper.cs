using valvivex.clickbox.dto;
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices;

namespace valvivex.clickbox.Services
{
    /// <summary>
    /// Třída zajištující odeslání požadavku Alive a vraácející hodnoty Info strýnky na serveru Clickboxu
    /// </summary>
    [ComVisible(false)]
    public class AliveWrapper : IDisposable
    {
        /// <summary>
        /// Raised when a check finds a service down and runEvent is true; the message lists the
        /// services that failed.
        /// </summary>
        public event EventHandler<MessageEventArgs> TestAliveFailed;
        public event EventHandler<AsyncAliveFinishedArgs> TestBackgroundFinished;

        private String xmlUser { get; set; }

        private Boolean asynch { get; set; }

        private Alive Alive { get; set; } = new Alive();

        public AliveWrapper(Xml xmlUser, Boolean async)
        {
            Logger.Method();
            this.xmlUser = xmlUser.ToString();
            this.asynch = async;
        }

        /// <summary>
        /// By default the constructor runs the alive test right away, so creating the object makes
        /// a network call.
        /// </summary>
        public AliveWrapper(String xmlUser, Boolean async = true, bool runTest = true) : this(new Xml(xmlUser), async)
        {
            DateTime start = Logger.Method();

            if (runTest)
            {
                Alive = TestAlive(xmlUser);
            }

            Logger.Result(start);
        }

        /// <summary>
        /// Uses a ready-made Alive result and skips the network test.
        /// </summary>
        public AliveWrapper(Xml xmlUser, Boolean async, Alive alive) : this(xmlUser, async)
        {
            Alive = alive;
        }

        public void Dispose()
        {
            Alive.Dispose();
        }

        public void Refresh()
        {
            DateTime start = Logger.Method();
            Alive = TestAlive(xmlUser);
            Logger.Result(start);
        }

        /// <summary>
        /// Provede akci odeslání požadavku Alive vuči serveru Clickboxu
        /// </summary>
        /// <param name="xmlUser">Vstupní parametry z uživatele</param>
        /// <returns>Vrací zaplněnou instanci objektu Alive</returns>
        private Alive TestAlive(String xmlUser)
        {
            String xmlOutput, testXmlOutput;

            InvokeTestService(xmlUser, out xmlOutput, out testXmlOutput);

            return new Alive(testXmlOutput);
        }

        /// <summary>
        /// Testuje dostupnost služeb
        /// </summary>
        /// <param name="xmlOutput">Vrací xml s výstupem nedostupných služeb</param>
        /// <returns>Vrací true, pokud jsou všechny služby dostupné</returns>
        public bool AllServices(out String xmlOutput, bool runEvent = true)
        {
            Boolean returnValue = true;
            xmlOutput = "<result></result>";
            String message = Localization.GetResource("Dialog.LifeServiceNotAvailable") + Environment.NewLine;

            if (!LifeService())
            {
                returnValue = false;
                message += Environment.NewLine + "• Služba VALVIVEX Life je nyní vytížená.";
            }
            if (!ClickboxService())
            {
                returnValue = false;
                message += Environment.NewLine + "• Služby VALVIVEX CLICKBOX je nyní vytížená.";
            }
            if (!NccService())
            {
                returnValue = false;
                message += Environment.NewLine + "• Služby VALVIVEX NCC je nyní vytížená.";
            }

            if (!returnValue)
            {
                if (runEvent)
                {
                    // The event gets the plain message; xmlOutput wraps the same text in
                    // result/message without escaping XML characters.
                    TestAliveFailed?.Invoke(this, new MessageEventArgs(message));
                }
                xmlOutput = String.Format("<result><message>{0}</message></result>", message);
            }

            return returnValue;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX Life
        /// </summary>
        /// <returns>Vrací true, pokud je služba VALVIVEX Life dostupná</returns>
        public bool LifeService()
        {
            return Alive.LifeServer;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX Life
        /// </summary>
        /// <param name="xmlOutput">Vrací xml s výstupem nedostupných služeb</param>
        /// <returns>Vrací true, pokud je služba VALVIVEX Life dostupná</returns>
        public bool LifeService(out String xmlOutput, bool runEvent = true)
        {
            xmlOutput = "<result></result>";
            if (!LifeService())
            {
                xmlOutput = NotAvailable("LifeService", runEvent);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX Clickbox
        /// </summary>
        /// <returns>Vrací true, pokud je služba VALVIVEX Clickbox dostupná</returns>
        public bool ClickboxService()
        {
            return Alive.ClickboxServer;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX Clickbox
        /// </summary>
        /// <param name="xmlOutput">Vrací xml s výstupem nedostupných služeb</param>
        /// <returns>Vrací true, pokud je služba VALVIVEX Clickbox dostupná</returns>
        public bool ClickboxService(out String xmlOutput, bool runEvent = true)
        {
            if (!ClickboxService())
            {
                xmlOutput = NotAvailable("ClickboxService", runEvent);
                return false;
            }
            xmlOutput = "<result></result>";
            return true;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX NCC
        /// </summary>
        /// <returns>Vrací true, pokud je služba VALVIVEX NCC dostupná</returns>
        public bool NccService()
        {
            return Alive.NccServer;
        }

        /// <summary>
        /// Testuje dostupnost služby VALVIVEX NCC
        /// </summary>
        /// <param name="xmlOutput">Vrací xml s výstupem nedostupných služeb</param>
        /// <returns>Vrací true, pokud je služba VALVIVEX NCC dostupná</returns>
        public bool NccService(out String xmlOutput, bool runEvent = true)
        {
            if (!NccService())
            {
                xmlOutput = NotAvailable("NccService", runEvent);
                return false;
            }
            xmlOutput = "<result></result>";
            return true;
        }

        /// <summary>
        /// Vrací Profil serveru
        /// </summary>
        /// <returns>Vrací název profilu</returns>
        public string Profile()
        {
            return Alive.Profile;
        }

        /// <summary>
        /// Vrací název konfigurace
        /// </summary>
        /// <returns>Vrací název konfigurace</returns>
        public string ConfigPath()
        {
            return Alive.ConfigServerPath;
        }

        /// <summary>
        /// Vrací verzi desktop/help
        /// </summary>
        /// <returns>Vrací verzi desktop/help</returns>
        public decimal WarVersion()
        {
            return Alive.WarVersion;
        }

        /// <summary>
        /// Vrací čas, kdy byl ostup získán z cache (není podepsaný)
        /// </summary>
        /// <returns>Vrací timestamp</returns>
        public DateTime? Timestamp()
        {
            return Alive.Timestamp;
        }

        /// <summary>
        /// Testuje dostupnost všech služeb Clickboxu
        /// </summary>
        /// <param name="xmlUser">Vstupní parametry z uživatele</param>
        /// <param name="xmlOutput">Výstup z testu dostupnosti služeb Clickboxu</param>
        /// <param name="testXmlOutput">Výstup webové služby</param>
        private void InvokeTestService(String xmlUser, out String xmlOutput, out String testXmlOutput)
        {
            Logger.Method();

            xmlOutput = "<result></result>";

            // The asynch flag given at construction is passed to the alive service.
            using (ModulAliveService infoAlive = new ModulAliveService(xmlUser, asynch))
            {
                infoAlive.GetAlive();
                testXmlOutput = infoAlive.ResponseXml.ToString();
            }

            Logger.Result();
        }

        /// <summary>
        /// The resource key is built from the service name: "LifeService" gives
        /// "Dialog.LifeServiceNotAvailable".
        /// </summary>
        private String NotAvailable(String serviceName, bool runEvent = true)
        {
            String message = Localization.GetResource("Dialog." + serviceName + "NotAvailable");

            if (runEvent)
            {
                TestAliveFailed?.Invoke(this, new MessageEventArgs(message));
            }

            message = String.Format("<result><message>{0}</message></result>", message);

            return message;
        }

        /// <summary>
        /// Runs the test on a pool thread with a 90000 timeout and replaces Alive when it finishes;
        /// TestBackgroundFinished is raised on that thread, not the UI thread.
        /// </summary>
        internal void RunInBackground()
        {
            Logger.Result();
            Action backgroundAction = () =>
            {
                DateTime start = Logger.Method();
                Xml xml = new Xml(xmlUser);
                xml.InsertUpdateChild("timeout", "90000");
                Alive = TestAlive(xml.ToString());

                AsyncAliveFinishedArgs args = new AsyncAliveFinishedArgs(Alive);
                TestBackgroundFinished?.Invoke(this, args);
                Logger.Result(start);
            };

            System.Threading.Tasks.Task.Factory.StartNew(backgroundAction);
        }
    }
}
