/*
 * Holds the latest availability snapshot (an Alive) for the Life, CLICKBOX and NCC services and
 * answers queries from it. A snapshot is fetched by constructing a ModulAliveService with the user
 * XML, which sends the request in its constructor. The returned XML is then parsed into a new
 * Alive. Refresh repeats this synchronously, while RunInBackground does it on a task and raises
 * TestBackgroundFinished. The boolean checks only read the current snapshot. Their overloads with
 * an output string also build a result XML and can raise TestAliveFailed.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using valvivex.clickbox.dto;
using valvivex.logger;
using valvivex.Tools.Xml;


namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class AliveWrapper : IDisposable
    {
        public event EventHandler<MessageEventArgs> TestAliveFailed;
        /// <summary>
        /// Raw user settings XML, kept so that Refresh and RunInBackground send the same settings
        /// as the first test.
        /// </summary>
        private string xmlUser { get; set; }
        /// <summary>
        /// Passed to ModulAliveService, where true selects GET with a 5000 ms timeout on the async
        /// endpoint and false selects POST with 71000 ms.
        /// </summary>
        private bool asynch { get; set; }
        public event EventHandler<AsyncAliveFinishedArgs> TestBackgroundFinished;


        /// <summary>
        /// Starts as an empty Alive so the accessors work before any test has run; each test
        /// replaces it with a new instance.
        /// </summary>
        private Alive Alive { get; set; } = new Alive();

        #region verejné metody
        public AliveWrapper(string xmlUser, bool asynch = true, bool runTest=true)
        {
            this.xmlUser = xmlUser;
            this.asynch = asynch;
            var dt = Logger.Method();
            
            // With runTest false, the default Alive stays in place until Refresh or
            // RunInBackground is called.
            if (runTest)
            {
                Alive = TestAlive(xmlUser);
                
            }
            Logger.Result(dt);
        }

        public AliveWrapper(Alive alive, string xmlUser)
        {
            this.xmlUser = xmlUser;
            asynch = true;
            Alive = alive;
        }

        /// <summary>
        /// Sets no snapshot and runs no test, but fixes asynch to false so later refreshes use the
        /// POST request.
        /// </summary>
        public AliveWrapper(Tools.Xml xmlUser)
        {
            Logger.Method();
            this.xmlUser = xmlUser.ToString();
            asynch = false;
        }

        public void Dispose()
        {
            Alive.Dispose();
        }
        
        public void Refresh()
        {
            var dt = Logger.Method();

            Alive = TestAlive(xmlUser);

            Logger.Result(dt);
        }
        
        private Alive TestAlive(string xmlUser)
        {
            
            // The first output is discarded; only the test output carries the service states that
            // Alive parses.
            InvokeTestService(xmlUser, out string dummy, out string testXmlOutput);
            return new Alive(testXmlOutput);
            
            
        }


        public bool AllServices(out string xmlOutput, bool runEvent = true)
        {
            bool result = true;
            xmlOutput = "<result></result>";
            // The message starts with the localized header and gains one bullet line per
            // unavailable service. For example, Life and NCC down gives the header plus two
            // bullets, and the event then fires once with the combined text.
            string msgErr = Localization.GetResource("Dialog.LifeServiceNotAvailable") + Environment.NewLine;
            if (!LifeService())
            {
                result = false;
                msgErr += Environment.NewLine + "• Služba VALVIVEX Life je nyní vytížená.";
            }

            if (!ClickboxService())
            {
                result = false;
                msgErr += Environment.NewLine + "• Služby VALVIVEX CLICKBOX je nyní vytížená.";
            }
            if (!NccService())
            {
                result = false;
                msgErr += Environment.NewLine + "• Služby VALVIVEX NCC je nyní vytížená.";
            }
            if (!result)
            {
                if (runEvent)
                {
                    TestAliveFailed?.Invoke(this, new MessageEventArgs(msgErr));
                }
                // On success xmlOutput stays an empty result element and no event is raised.
                xmlOutput = $"<result><message>{msgErr}</message></result>";

            }
            return result;
        }
        


        public bool LifeService()
        {
            return Alive.LifeServer;
        }

        public bool LifeService(out string xmlOutput, bool runEvent = true)
        {
            xmlOutput = "<result></result>";
            // Returns the same flag as the parameterless overload; only on failure is xmlOutput
            // replaced by the message built in NotAvailable.
            if (!LifeService())
            {
                xmlOutput = NotAvailable(nameof(LifeService), runEvent);
                return false;
            }
            
            return true;
        }

        

        public bool ClickboxService()
        {
            return Alive.ClickboxServer;
        }
        public bool ClickboxService(out string xmlOutput, bool runEvent = true)
        {
            if (!ClickboxService())
            {
                xmlOutput = NotAvailable(nameof(ClickboxService), runEvent);
                return false;
            }
            else
            {
                xmlOutput = "<result></result>";
            }
            return true;
        }

        
        public bool NccService()
        {
            return Alive.NccServer;
        }
        public bool NccService(out string xmlOutput, bool runEvent=true)
        {
            if (!NccService())
            {
                xmlOutput =  NotAvailable(nameof(NccService), runEvent);
                return false;
            }
            else
            {
                xmlOutput = "<result></result>";
            }
            return true;
        }


        

        public string Profile()
        {
            return Alive.Profile;
        }

        public string ConfigPath()
        {
            return Alive.ConfigServerPath;
        }


        public decimal WarVersion()
        {
            return Alive.WarVersion;
        }
        public DateTime? Timestamp()
        {
            return Alive.Timestamp;
        }
        #endregion

        private void InvokeTestService(string xmlUser, out string xmlOutput, out string testXmlOutput)
        {
            Logger.Method();
            xmlOutput = "<result></result>";
            ModulAliveService testAlive = new ModulAliveService(xmlUser, asynch, out testXmlOutput);
            Logger.Result();
        }

        private string NotAvailable(string serviceName, bool runEvent=true)
        {
            
            // The resource key is built from the caller's name. For example, nameof(LifeService)
            // gives Dialog.LifeServiceNotAvailable, the same key AllServices uses for its header.
            string msgErr = Localization.GetResource("Dialog." + serviceName + "NotAvailable");
            if (runEvent)
            {
                TestAliveFailed?.Invoke(this, new MessageEventArgs(msgErr));
            }
            msgErr = $"<result><message>{msgErr}</message></result>";
            return msgErr;
        }

        /// <summary>
        /// Returns at once while the test runs on a thread-pool task, so Alive is replaced from
        /// that thread. Callers wait for TestBackgroundFinished before reading the new state.
        /// </summary>
        internal void RunInBackground()
        {
            Logger.Result();
            Action run = () =>
            {
                var dtb = Logger.Method();
                Tools.Xml tmpUserSetting = new Tools.Xml(xmlUser);
                // The copy gets a 90000 timeout while the stored xmlUser is left unchanged.
                tmpUserSetting.InsertUpdateChild("timeout", "90000");
                Alive = TestAlive(tmpUserSetting.ToString());
                
                // Handlers receive the new snapshot only after it has been stored in Alive.
                TestBackgroundFinished?.Invoke(this, new AsyncAliveFinishedArgs(Alive));
                Logger.Result(dtb);
            };
            Task.Factory.StartNew(run);

        }

    }
}
