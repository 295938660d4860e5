/*
 * Keeps a set of upgrade entries keyed by Dbid and, on each synchronisation run, writes XML
 * documents for them to disk and hands the resulting file paths to SynchroniseUpdates together
 * with the shared BITS manager. The constructor requires the BITS service and builds the
 * feedback-bearing update URL. Start fills the entry set through init, which on first use also
 * resolves and creates the working directories. SynchronizeUpdates then writes one Serial.xml per
 * entry into the available folder and one Dbid.cgmup.xml per entry into the ais folder, then
 * synchronises. Stop empties the entries and directory paths, so Start must run again before
 * another run does anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using SharpBits.Base;
using System.Web;
using System.Diagnostics;
namespace SynchroniseUpdates
{
    /// <summary>
    /// Slouží pro synchronizaci se servery a pro stahování dat
    /// </summary>
    public class UpdatesManager : IDisposable
    {
        public const string AVAILABLE_DOCUMENTS_DIR = "available";
        public const string DBID_VALVIVEX_UPS_DIR = "ais";

        /// <summary>
        /// Its default value of "1" leaves the optional progress traces enabled unless the
        /// application configuration sets the UpdatesManager switch otherwise.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch("UpdatesManager", " ", "1");

        /// <summary>
        /// Config root plus the ais folder, where one Dbid.cgmup.xml per entry is written; set by
        /// the first init and cleared by Stop.
        /// </summary>
        private string dbidCgmupDir;

        /// <summary>
        /// Keyed by Dbid, so adding an entry with an existing Dbid replaces the earlier one.
        /// </summary>
        private Dictionary<string, AisUpgradeInfo> aisInfosByDbid = new Dictionary<string, AisUpgradeInfo>();

        private SharpBits.Base.BitsManager jobsManager;

        private valvivex.update.MedicalNetUpgrade mednetSupport;

        /// <summary>
        /// Document root; a null or empty value also marks that init has not yet prepared the
        /// directories, which makes SynchronizeUpdates skip the synchronise step.
        /// </summary>
        private string mxxDirPath;

        private string rootDirPath;

        private valvivex.lib.IValvivexServerConfig2 serverConfig;

        /// <summary>
        /// Config root plus the available folder, where one Serial.xml per entry is written.
        /// </summary>
        private string updatesDocumentDir;

        /// <summary>
        /// Stays null if building the feedback document fails in the constructor.
        /// </summary>
        private string updateUrlWithFeedback;

        /// <summary>
        /// Throws ArgumentException when the BITS service is absent and starts it when stopped,
        /// before any BITS manager is created.
        /// </summary>
        public UpdatesManager(valvivex.lib.IValvivexServerConfig2 serverConfig)
        {
            this.serverConfig = serverConfig;
            valvivex.serverupdatelib.BitsService bitsService = new valvivex.serverupdatelib.BitsService();
            if (!bitsService.IsExists())
            {
                throw new ArgumentException("Neexistuje služba BITS - nutná pro stahování na pozadí");
            }

            if (!bitsService.IsRunning())
            {
                bitsService.StartBits();
            }

            //vytvorit request to updatehandleru
            try
            {
                //pridam feedback k url vim ze je to tupe precu
                string feedbackDocPath = System.IO.Path.Combine(valvivex.serverupdatelib.CgmserverInfo.GetMxxDirPath(valvivex.serverupdatelib.CgmserverInfo.DirType.RootDir), "deploy.xml");
                // The feedback document is built from deploy.xml in the root directory and becomes
                // the query after '?', as in UPDATE_URL?<feedback>. A failure is only traced, and
                // with the URL left null, createXmlUpdateDocument later throws from
                // XmlCreatorUpdateDocument's null check as soon as an entry exists.
                string feedbackDoc = feedbackDocument.FeedbackDocument.CreateNewFeedbackDocument(feedbackDocPath, feedbackDocument.OriginEnum.cgmserver);
                updateUrlWithFeedback = String.Format("{0}?{1}", valvivex.update.WebPackages.UPDATE_URL, feedbackDoc);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Exception: {0}", ex.ToString()));
            }


            jobsManager = new SharpBits.Base.BitsManager();
            mednetSupport = new valvivex.update.MedicalNetUpgrade();
            jobsManager.OnJobTransferred += new EventHandler<SharpBits.Base.NotificationEventArgs>(this.scanJob_OnJobTransferred);
        }

        /// <summary>
        /// Stop runs first, so entries are cleared before the manager is disposed; the manager is
        /// disposed only while the service exists and runs.
        /// </summary>
        public void Dispose()
        {
            Stop();
            valvivex.serverupdatelib.BitsService bitsService = new valvivex.serverupdatelib.BitsService();
            if (bitsService.IsExists() && bitsService.IsRunning())
            {
                jobsManager.Dispose();
            }
        }

        /// <summary>
        /// The optional medical entry goes in first and then each given entry, so a given entry
        /// with the same Dbid replaces it. New entries join those already held; only Stop removes
        /// them.
        /// </summary>
        public void Start(IEnumerable<AisUpgradeInfo> serverUpgradeInfo)
        {
            AisUpgradeInfo medical = null;
            try
            {
                // Any failure while checking or reading the medical credentials is traced and just
                // leaves that entry out.
                if (mednetSupport.CanApplyUpgrade())
                {
                    string userName = mednetSupport.GetUserId();
                    string password = mednetSupport.GetPassword();
                    Guid zeroGuid = Guid.Empty;
                    // The medical entry uses Guid.Empty's string form as its Dbid and a fixed list
                    // of three product codes.
                    medical = new AisUpgradeInfo(zeroGuid.ToString(), userName, password, new string[] { "0726B7A2-A8F4-4BE1-A086-A93E9A5BA5BC", "3ED5E236-8C33-44A9-8A5E-64780464A80E", "8FE2C676-72E8-4024-9066-710FE32112E8" });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }

            if (medical != null)
            {
                init(medical);
            }

            // A null serverUpgradeInfo throws here, after the medical entry has already been
            // added.
            foreach (AisUpgradeInfo info in serverUpgradeInfo)
            {
                init(info);
            }
        }

        /// <summary>
        /// Zastavi synchronizaci cgmups 
        /// </summary>
        public void Stop()
        {
            // Clearing mxxDirPath makes the next init resolve and create the directories again.
            this.aisInfosByDbid.Clear();
            this.dbidCgmupDir = null;
            this.mxxDirPath = null;
            this.updatesDocumentDir = null;
            valvivex.serverupdatelib.BitsService bitsService = new valvivex.serverupdatelib.BitsService();
            if (bitsService.IsExists() && bitsService.IsRunning())
            {
                BitsJobManager.CanceledErrorJobs(this.jobsManager);
            }
        }

        /// <summary>
        /// Synchronizuje lokalni kopii serveru se siti updateservis pres bits
        /// Vytvari obsah slozky dbid_cgmups - ciste data
        /// </summary>
        public void SynchronizeUpdates(object state)
        {
            // The state argument is never read; the object-taking signature fits a timer or
            // thread-pool callback. Any error is traced and rethrown.
            try
            {
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, "zacatek SynchronizeUpdates {0}", DateTime.Now.ToString());
                System.Diagnostics.Trace.WriteLine("zacatek createXmlUpdateDocument");
                // Serial.xml documents are written before the cgmup files, and the synchroniser
                // receives only the cgmup paths.
                this.createXmlUpdateDocument();
                System.Diagnostics.Trace.WriteLine("konec createXmlUpdateDocument");

                List<string> filePaths = this.createXmlCgmups();

                // Empty when init has not run since construction or Stop; the two writing passes
                // then had no entries and nothing is synchronised.
                if (!string.IsNullOrEmpty(this.mxxDirPath))
                {

                    // CanApplyUpgrade is asked again on every run, and unlike in Start an
                    // exception from it is rethrown.
                    using (var synchroniser = new SynchroniseUpdates(this.mxxDirPath, filePaths, this.jobsManager, serverConfig, dbidCgmupDir, mednetSupport.CanApplyUpgrade()))
                    {
                        synchroniser.Synchronize();
                    }
                }
                System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, "Konec SynchronizeUpdates {0}", DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// Returns the written paths in entry order; for Dbid abc the path is &lt;config
        /// root&gt;\ais\abc.cgmup.xml. The first failure is traced and rethrown, so no partial list
        /// reaches the caller.
        /// </summary>
        private List<string> createXmlCgmups()
        {
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+createXmlCgmups|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            List<string> filePaths = new List<string>();
            try
            {
                // The loop runs over a copied array, not over the dictionary's live values.
                ICollection<AisUpgradeInfo> values = this.aisInfosByDbid.Values;
                AisUpgradeInfo[] prLicInfos = new AisUpgradeInfo[values.Count];
                values.CopyTo(prLicInfos, 0);

                foreach (var prInfo in prLicInfos)
                {
                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.prInfo|{1}", ssIntf.DisplayName, prInfo.Serial + " " + prInfo.Dbid));
                    string filePath = Path.Combine(this.dbidCgmupDir, prInfo.Dbid + ".cgmup.xml");

                    System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.filepath|{1}", ssIntf.DisplayName, filePath));
                    filePaths.Add(filePath);
                    using (var cgmupCreator = new XmlCgmupCreator(prInfo, filePath, valvivex.update.WebPackages.UPDATE_URL))
                    {
                        System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.cgmupCreator|{1}", ssIntf.DisplayName, cgmupCreator.ToString()));
                        cgmupCreator.CreateValvivexUpXmlFile();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                throw;
            }
            System.Diagnostics.Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-createXmlCgmups|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), string.Join(",", filePaths)));
            return filePaths;
        }

        /// <summary>
        /// Vytvoří dokument serial.xml
        /// </summary>
        private void createXmlUpdateDocument()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{1} +createXmlUpdateDocument pocatecni aisinfo {0} url {2}", this.aisInfosByDbid.Count, DateTime.Now.ToString("s"), this.updateUrlWithFeedback));

                ICollection<AisUpgradeInfo> values = (ICollection<AisUpgradeInfo>)this.aisInfosByDbid.Values;
                AisUpgradeInfo[] prLicInfos = new AisUpgradeInfo[values.Count];
                values.CopyTo(prLicInfos, 0);
                foreach (var aisInfo in prLicInfos)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("aisinfo value {0} ", (aisInfo.Serial + " " + aisInfo.Dbid)));
                    System.Diagnostics.Trace.WriteLine(string.Format(" aisinfo {0}", this.aisInfosByDbid.Count));
                    // Files are named by Serial, not Dbid, so two entries sharing a Serial write
                    // the same file and the later one wins.
                    string filePath = Path.Combine(this.updatesDocumentDir, aisInfo.Serial + ".xml");

                    // XmlCreatorUpdateDocument handles its own download errors, so only its
                    // constructor's null checks can throw out of this loop.
                    using (var creatorUpdateDocument = new XmlCreatorUpdateDocument(aisInfo, filePath, updateUrlWithFeedback))
                    {
                        creatorUpdateDocument.CreateXmlUpdateFile();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Init pomocne veci 
        /// </summary>
        private void init(AisUpgradeInfo aisInfo)
        {
            // A null entry throws ArgumentNullException; every exception is traced and rethrown.
            try
            {
                if (aisInfo == null)
                {
                    throw new ArgumentNullException("nebyl zadan aisInfo");
                }

                if (string.IsNullOrEmpty(this.mxxDirPath))
                {
                    this.mxxDirPath = valvivex.serverupdatelib.CgmserverInfo.GetMxxDirPath(valvivex.serverupdatelib.CgmserverInfo.DirType.DocumentRoot);

                    DirectoryInfo root = new DirectoryInfo(this.mxxDirPath);

                    // Missing folders are collected from the document root upwards until an
                    // existing ancestor is found, then created top-down, since enumerating a Stack
                    // yields the last pushed first. For C:\a\b\c with only C:\a present, c then b
                    // are pushed, and C:\a\b is created before C:\a\b\c.
                    Stack<DirectoryInfo> earliestParent = new Stack<DirectoryInfo>();
                    while (!root.Exists)
                    {
                        earliestParent.Push(root);
                        root = root.Parent;
                    }
                    foreach (DirectoryInfo directoryInfo in earliestParent)
                    {
                        root = root.CreateSubdirectory(directoryInfo.Name);
                    }

                    this.rootDirPath = valvivex.serverupdatelib.CgmserverInfo.GetMxxDirPath(valvivex.serverupdatelib.CgmserverInfo.DirType.ConfigRoot);

                    // The ais and available folders sit under the config root, not under the
                    // document root.
                    this.dbidCgmupDir = Path.Combine(this.rootDirPath, DBID_VALVIVEX_UPS_DIR);
                    if (!Directory.Exists(this.dbidCgmupDir))
                    {
                        Directory.CreateDirectory(this.dbidCgmupDir);
                    }

                    this.updatesDocumentDir = Path.Combine(this.rootDirPath, AVAILABLE_DOCUMENTS_DIR);
                    if (!Directory.Exists(this.updatesDocumentDir))
                    {
                        Directory.CreateDirectory(this.updatesDocumentDir);
                    }
                }

                // A repeated Dbid replaces the stored entry instead of making Add throw.
                if (this.aisInfosByDbid.ContainsKey(aisInfo.Dbid))
                {
                    this.aisInfosByDbid[aisInfo.Dbid] = aisInfo;
                }
                else
                {
                    this.aisInfosByDbid.Add(aisInfo.Dbid, aisInfo);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Completing a transferred BITS job is what makes its downloaded files available at their
        /// destinations.
        /// </summary>
        private void scanJob_OnJobTransferred(object sender, NotificationEventArgs e)
        {
            e.Job.Complete();
        }
    }
}
