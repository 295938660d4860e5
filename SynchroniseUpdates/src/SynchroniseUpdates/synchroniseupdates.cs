/*
 * Keeps a local package directory in step with the hotfix lists in cgmup XML files: it downloads
 * missing packages through Windows BITS and removes packages that are no longer listed.
 * SynchroniseUpdates.Synchronize drives each run. It restarts stalled BITS jobs, derives a package
 * file name from every hotfix location URL, and queues a download for each missing name when the
 * disk space check passes. It then completes jobs that have finished transferring and lets
 * GarbagePackageCollector delete surplus .mxx files and cancel surplus jobs. Each BITS job is
 * named after its bare local file name, and that name is the shared key for comparing jobs, files
 * on disk and hotfix entries. locationUpdatesXmlUpdater separately rewrites hotfix locations in a
 * server-supplied XML document, so that packages already held locally point at this machine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

using valvivex.lib;
using valvivex.serverupdatelib;
using ICSharpCode.SharpZipLib.Zip;
using SharpBits.Base;

namespace SynchroniseUpdates
{
    /// <summary>
    /// Creates BITS download jobs on one BitsManager, skipping any local file name for which
    /// BitsJobHelper.ExistJob reports an existing job.
    /// </summary>
    internal class BitsJobCreator
    {
        /// <summary>
        /// The caller's manager, kept by reference; the same instance is passed to the
        /// BitsJobManager calls in Synchronize.
        /// </summary>
        private BitsManager manager;

        /// <summary>
        /// The default value "1" leaves this switch enabled unless configuration turns it off.
        /// </summary>
        private BooleanSwitch BitsJobCreatorSwitch = new BooleanSwitch("BitsJobCreatorwitch", "vytvareni bitsjob", "1");

        /// <summary>
        /// Vytvori tridu pro vytvareni bitsjob
        /// </summary>
        /// <param name="man">zavedeny manager bitsjobs</param>
        public BitsJobCreator(BitsManager man)
        {

            this.manager = man;
        }

        /// <summary>
        /// Vytvori bitsjob dle sitoveho a lokalniho nazve
        /// </summary>
        /// <param name="remoteFileName">Uri</param>
        /// <param name="localFileName">absolutni nazev souboru na disku</param>
        /// <exception cref="System.Exception">Standartni vyjimka</exception>
        public void CreateBitsJob(string remoteFileName, string localFileName)
        {
            try
            {
                // The job display name is the bare local file name, for example "setup.pkg1.mxx".
                // This check uses it to skip duplicates, and BitsJobManager and
                // GarbagePackageCollector later filter and match jobs by the same name.
                if (!BitsJobHelper.ExistJob(Path.GetFileName(localFileName), this.manager))
                {
                    Trace.WriteLineIf(BitsJobCreatorSwitch.Enabled, 
                        String.Format("{0}|{1}|+CreateBitsJob remoteFileName {2} localFileName {3}",BitsJobCreatorSwitch.DisplayName,DateTime.Now.ToString("s"),remoteFileName, localFileName));
                    // BITS downloads into a temporary file; the file appears under localFileName
                    // only after the job is completed in WaitForCompleteJobs.
                    BitsJob job = this.manager.CreateJob(Path.GetFileName(localFileName), JobType.Download);
                    job.AddFile(remoteFileName, localFileName);
                    // BITS creates new jobs in the suspended state, so nothing transfers until
                    // Resume is called.
                    job.Resume();
                }

            }
            catch (Exception e)
            {
                // Logged and then rethrown, so the caller decides; Synchronize logs it again and
                // swallows it, and no later jobs are created in that run.
                Trace.WriteLine(e.ToString());
                throw;
            }
        }

        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(BitsJobCreator).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(BitsJobCreator).ToString(), "1");
        private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(BitsJobCreator).Name.ToLowerInvariant() + "Data", "Protokoluje data " + typeof(BitsJobCreator).ToString(), "1");
    }

    /// <summary>
    /// Trida spravujici s bitsjobami
    /// </summary>
    internal class BitsJobManager
    {
        /// <summary>
        /// This switch has the same name as the one in GarbagePackageCollector, so one
        /// configuration entry turns tracing on or off for both classes.
        /// </summary>
        private static BooleanSwitch bitsJobManagerSwitch = new BooleanSwitch("GarbagePackageCollectorSwitch", "jobbitsmanager", "1");

        /// <summary>
        /// Zrusi vsechny bitsjobs, pouziva se pri uvodni inicializaci
        /// </summary>
        /// <param name="manager">manazer bitsjobs</param>
        public static void CanceledErrorJobs(BitsManager manager)
        {
            try
            {
                // EnumJobs fills manager.Jobs with the current user's jobs; the loop below reads
                // that collection, so this call must come first.
                manager.EnumJobs(JobOwner.CurrentUser);
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}+CanceledErrorJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));
                // Cancels every enumerated job whatever its state, not only failed ones; BITS
                // discards the temporary files of cancelled jobs.
                foreach (BitsJob job in manager.Jobs.Values)
                {
                    Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("rusim job {0}", job.DisplayName));

                    job.Cancel();
                }
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}-CanceledErrorJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Spusti vsechny pauznute bitsjobs
        /// </summary>
        /// <param name="manager">bitsjobs manager</param>
        public static void ResumeJobs(BitsManager manager)
        {
            try
            {
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}+ResumeJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));

                // Refreshes manager.Jobs before the loop reads it; jobs of other users are not
                // touched.
                manager.EnumJobs(JobOwner.CurrentUser);
                foreach (BitsJob job in manager.Jobs.Values)
                {
                    // Transferred jobs are left for WaitForCompleteJobs to commit, and
                    // Transferring jobs keep running. Every other state, such as Suspended, Error
                    // or TransientError, gets the suspend/resume pair below.
                    if (job.State != JobState.Transferred && job.State != JobState.Transferring)
                    {
                        Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                            string.Format("{0}|{1}spoustim/restartuju job {2}", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s"), job.DisplayName));
                        // Bits nam pri vytvoreni jobu lze rovnou stahovat soubor, pokud jsme pred touto funkci stahovali soubor,
                        //pak potrebuju job jeste pauznout a hned ho znova spustit
                        //z toho duvodu ze v prejimano z Bits bude muset lezt do pending, protoze jsem ho znova nespustil funkci Resume
                        job.Suspend();
                        // Resuming a job that is in an error state makes BITS retry its transfer.
                        job.Resume();

                    }
                }
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}-ResumeJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Pocka na stazen vsechnych mxx, pouziva se pro prevoz na usb klic, kde si chci byt jisty , ze mam vsechny balicky urcite na klici
        /// </summary>
        /// <param name="manager">manazer zavedenych bitsjobs</param>
        public static void WaitForCompleteJobs(BitsManager manager)
        {
            try
            {
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}+WaitForCompleteJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));

                // Refreshes manager.Jobs with the current user's jobs before filtering them.
                manager.EnumJobs(JobOwner.CurrentUser);
                foreach (BitsJob job in manager.Jobs.Values)
                {
                    // A single pass that does not block. It handles only jobs that are already
                    // Transferred at this moment and whose display name contains ".mxx" in any
                    // letter case. Jobs still transferring are left for a later run.
                    if (job.DisplayName.ToLower().Contains(".mxx") && job.State == JobState.Transferred)
                    {
                        // This loop only writes a trace line per file; nothing is read from the
                        // files.
                        foreach (BitsFile bfile in job.Files)
                        {
                            Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                                    string.Format("bitsjob dokoncen", job.DisplayName));
                        }
                        // Complete commits the downloaded file to its final local name and ends
                        // the job. Only after this does the package count as present for
                        // checkForAddWebPackages and for the garbage collector.
                        job.Complete();
                    }
                }
                Trace.WriteLineIf(bitsJobManagerSwitch.Enabled,
                    string.Format("{0}|{1}-WaitForCompleteJobs", bitsJobManagerSwitch.DisplayName, DateTime.Now.ToString("s")));
             }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }
        }

    }

    /// <summary>
    /// Trida spusti garbage collection nad urityma soubory
    /// </summary>
    public class GarbagePackageCollector : IDisposable
    {
        /// <summary>
        /// Same switch name as in BitsJobManager, so one configuration entry controls both.
        /// </summary>
        private BooleanSwitch garbagePackageCollectorSwitch = new BooleanSwitch("GarbagePackageCollectorSwitch", "odstranuje nepotrebne soubory z mxx adresare", "1");
        private bool disposed;
        /// <summary>
        /// Directory whose *mxx files are candidates for deletion; Dispose sets it to null.
        /// </summary>
        private string mxxDirPath;
        /// <summary>
        /// Directory holding one "&lt;dbid&gt;.cgmup.xml" file per AIS database; these files define
        /// which packages are needed.
        /// </summary>
        private string dbidCgmupDir;
        /// <summary>
        /// Server configuration used to list the subscribed AIS databases whose cgmup files count.
        /// </summary>
        private IValvivexServerConfig2 serverConfig;
        /// <summary>
        /// When true, the core cgmup file keyed by Guid.Empty also counts toward the needed set.
        /// </summary>
        private bool isMedicalNetActive;

		/// <summary>
		/// vytvori tridu pro garbage
		/// </summary>
		/// <param name="dbidCgmupDir">adresar s cgmupckami, podle toho budu danny adresar truncatovat</param>
		/// <param name="mxxdirpath">adresar s mxx, kere budu truncatovat</param>
		/// <param name="serverConfig">kontejner s balickama na serveru</param>
		/// <param name="isMedicalNetActive">boolean, ktery kontroluje zaplaceni</param>
		public GarbagePackageCollector(string dbidCgmupDir, string mxxdirpath, IValvivexServerConfig2 serverConfig, bool isMedicalNetActive)
		{
			if (mxxdirpath == null)
			{
				throw new ArgumentNullException(@"Nebyla zadan adresar s mxx soubory");
			}

			if (serverConfig == null)
			{
				throw new ArgumentNullException(@"Nebyla zadan serverConfig");
			}

			if (dbidCgmupDir == null)
			{
				throw new ArgumentException(@"nebyl zadan dbidCgmupDir");
			}

			// The constructor only stores values; no file or directory is read until a Remove
			// method runs.
			this.isMedicalNetActive = isMedicalNetActive;
			this.mxxDirPath = mxxdirpath;
			this.serverConfig = serverConfig;
			this.dbidCgmupDir = dbidCgmupDir;
		}

        /// <summary>
        /// uvolni vsechny zdroje
        /// </summary>
        public void Dispose()
        {
            // There is no finalizer, so this is the only call path into Dispose(bool).
            Dispose(true);
        }

        /// <summary>
        /// odstrani vsechny nepotrebne jobs
        /// </summary>
        public void RemoveUnNeedBitsJobs()
        {

            // Exceptions here are only logged, not rethrown, unlike RemoveUnNeededFiles. A failure
            // leaves the remaining jobs uncancelled and Synchronize carries on.
            try
            {
                Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                    string.Format("{0}|+RemoveUnNeedBitsJobs {1}", garbagePackageCollectorSwitch.DisplayName, DateTime.Now.ToString("s")));
                List<string> cgmupfiles;
                // Rebuilds the needed list on each call, using the same name derivation that
                // produced the job display names, so the two can be compared directly.
                getNeededValvivexFiles(out cgmupfiles);
                // A separate BitsManager from the one SynchroniseUpdates holds; enumeration is
                // still limited to the current user's jobs.
                BitsManager manager = new BitsManager();
                manager.EnumJobs(JobOwner.CurrentUser);
                foreach (BitsJob job in manager.Jobs.Values)
                {
                    // Cancels a job only when its name contains ".mxx" in any case and is not an
                    // exact, case-sensitive entry in the needed list. If no cgmup file is found,
                    // the list is empty and every such job is cancelled.
                    if (!cgmupfiles.Contains(job.DisplayName) && job.DisplayName.ToLower().Contains(".mxx"))
                    {
                        Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                                string.Format("{0}|rusim bitsjob {1}", garbagePackageCollectorSwitch.DisplayName, job.DisplayName));
                        job.Cancel();
                    }
                }
                Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                   string.Format("{0}|-RemoveUnNeedBitsJobs{1}", garbagePackageCollectorSwitch.DisplayName,DateTime.Now.ToString("s")));
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception: " + e.ToString());
            }
        }

        /// <summary>
        /// odstrani vsecny nepotrebne soubory
        /// </summary>
        public void RemoveUnNeededFiles()
        {
            try
            {
                Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                    string.Format("{0}|+RemoveUnNeededFiles {1}", garbagePackageCollectorSwitch.DisplayName, DateTime.Now.ToString("s")));

                // The whole unneeded list is built before anything is deleted, so a failure while
                // reading cgmup files deletes nothing.
                ICollection<string> unneededfiles = getUnneededFiles();
                foreach (string file in unneededfiles)
                {
                    Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                    string.Format("{0}|odstranuji soubor{1}", garbagePackageCollectorSwitch.DisplayName, file));
                    // Clears read-only and similar attributes first, because File.Delete throws
                    // UnauthorizedAccessException on a read-only file.
                    File.SetAttributes(file, FileAttributes.Normal);
                    // If one delete throws, the loop stops, later files stay on disk, and the
                    // exception is logged and rethrown.
                    File.Delete(file);
                }
                Trace.WriteLineIf(garbagePackageCollectorSwitch.Enabled,
                    string.Format("{0}|-RemoveUnNeededFiles{1}", garbagePackageCollectorSwitch.DisplayName, DateTime.Now.ToString("s")));
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception: " + e.ToString());
                throw;
            }
        }

        /// <summary>
        /// protected metoda, ktera uvolni vsechny zdroje
        /// </summary>
        /// <param name="disposing">boolean, ktery zalezi zda zavolat metodu standardne nebo ve finalizeru</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls skip the cleanup; disposed is set either way.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // After this, a call to RemoveUnNeededFiles passes a null path to
                    // Directory.GetFiles and throws.
                    this.mxxDirPath = null;
                }
            }
            this.disposed = true;
        }

        private IEnumerable<string> GetCgmupFiles()
        {
            // Database ids come from the AIS subscriber list in the server configuration; an empty
            // list yields no cgmup files.
            IEnumerable<System.Guid> dbidsCgmup = valvivex.servercore.AisSubscribers.GetAisList(serverConfig).Select((aisDb) => { return aisDb.Dbid; });

            // Union also drops a duplicate if Guid.Empty is already in the list.
            if (isMedicalNetActive)
            {
                // Pokud je aktivni medicalnet, pak je nutne stahnout i core cgmp, ktere ma jako DBId nastaveno cele Guid.Empty
                dbidsCgmup = dbidsCgmup.Union(new Guid[]{ Guid.Empty });
            }

            // This is a deferred query: File.Exists runs only when the caller enumerates it. Ids
            // with no file on disk drop out silently. Each path is dbidCgmupDir combined with
            // Guid.ToString() in its hyphenated form plus ".cgmup.xml".
            IEnumerable<string> cgmupFiles =
                dbidsCgmup
                .Select((aisDbId) => Path.Combine(dbidCgmupDir, aisDbId.ToString() + ".cgmup.xml"))
                .Where((filepath) => File.Exists(filepath));

            return cgmupFiles;
        }


        /// <summary>
        /// Produces, through the out parameter, the distinct package file names referenced by
        /// hotfixInfo elements at any depth of the cgmup files from GetCgmupFiles.
        /// </summary>
        private void getNeededValvivexFiles(out List<string> cgmupfiles)
        {
            try
            {
                // Assigned inside the try before any loading, so the out parameter is set before
                // anything can throw.
                cgmupfiles = new List<string>();
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities referenced by
                // the file.
                doc.XmlResolver = null;
                foreach (string cgmupfile in GetCgmupFiles())
                {
                    // One XmlDocument is reused; each Load replaces the previous content.
                    doc.Load(cgmupfile);
                    XmlNodeList hotfixes = doc.SelectNodes(@"//hotfixInfo");
                    foreach (XmlNode hotfixNode in hotfixes)
                    {
                        XmlElement hotfixElement = (XmlElement)hotfixNode;
                        string location = hotfixElement.GetAttribute("location");
                        string[] locationParts = location.Split(new char[] { '/' });
                        string filename = Path.GetFileNameWithoutExtension(locationParts[locationParts.Length - 1]) + "." + locationParts[locationParts.Length - 2] + Path.GetExtension(locationParts[locationParts.Length - 1]);
                        // Exact, case-sensitive de-duplication; the same file referenced from
                        // several cgmup files is listed once.
                        if (!cgmupfiles.Contains(filename))
                        {
                            cgmupfiles.Add(filename);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns full paths of *mxx files in mxxDirPath whose file name is not an exact entry in
        /// the needed list.
        /// </summary>
        private ICollection<string> getUnneededFiles()
        {
            List<string> unneededfiles = new List<string>();

            try
            {
						List<string> cgmupfiles;
						getNeededValvivexFiles(out cgmupfiles);
                        // The pattern "*mxx" matches any name ending in "mxx", not only ".mxx"
                        // extensions, and searches the top directory only.
                        string[] mxxfiles = Directory.GetFiles(mxxDirPath, "*mxx");
                        foreach (string mxxfilepath in mxxfiles)
                        {
                            string serverFileName = Path.GetFileName(mxxfilepath);
                            // Case-sensitive match. With needed ["setup.pkg1.mxx"] and files
                            // "setup.pkg1.mxx" and "setup.old.mxx" on disk, only the second path
                            // is returned. With an empty needed list, every *mxx file is returned.
                            if (!cgmupfiles.Contains(serverFileName))
                            {
                                unneededfiles.Add(mxxfilepath);
                            }
                        }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }

            return unneededfiles;

        }


    }

    /// <summary>
    /// Trida prejmenovava lokace xml hotfixinfo prvku tak aby pouzivaly vnitrni server
    /// </summary>
    public class locationUpdatesXmlUpdater : IDisposable
    {
        /// <summary>
        /// Port written into every generated URL.
        /// </summary>
        private string serverPort = "12343";
        private bool disposed;
        private string mxxDirPath;
        /// <summary>
        /// URL scheme; the enum value formats by its name, for example "https".
        /// </summary>
        private ComunicationTransferProtcol transferProtocol;

        /// <summary>
        /// Vytvori tridu
        /// </summary>
        /// <param name="mxxdirpath">cesta k adresari s soubory mxx</param>
        /// <param name="tp">transferprotokol</param>
        public locationUpdatesXmlUpdater(string mxxdirpath, ComunicationTransferProtcol tp = ComunicationTransferProtcol.https)
        {
            // Only the path is checked here; the directory and its "client" subdirectory are first
            // read in ModiFyLocation.
            if (mxxdirpath == null)
            {
                throw new ArgumentNullException("nebyl zadano mxxdirpath"); ;
            }
            this.mxxDirPath = mxxdirpath;
            transferProtocol = tp;
        }

        /// <summary>
        /// uvolni
        /// </summary>
        public void Dispose()
        {
            // Calls Dispose(true), the only call that sets disposed and clears mxxDirPath.
            Dispose(true);
        }

        /// <summary>
        /// modifikuje xml document ktery se dostal ze serveru
        /// </summary>
        /// <param name="originXmlDocument">xml document ktery se dostal ze serveru</param>
        public void ModiFyLocation(XmlDocument originXmlDocument)
        {
            // Changes the passed document in place; nothing is returned.
            if (originXmlDocument == null)
            {
                throw new ArgumentNullException("nebyl zadan xmldocument.");
            }
            // Package names found directly in mxxDirPath, without recursion.
            var localPackageNames = Directory.GetFiles(this.mxxDirPath, "*mxx");
            

            //zkusame prejit do klientskeho adresare a nalist tam mxx balicky
            var clientDirPackageNames = Directory.GetFiles(Path.Combine(this.mxxDirPath, "client"), "*mxx", SearchOption.AllDirectories);

            // Sized for both lists; the two loops below fill it with one running index, top-level
            // names first.
            string[] allKnownFiles = new string[localPackageNames.Length + clientDirPackageNames.Length];
            string clientdirpath = Path.Combine(this.mxxDirPath, "client");

            Trace.WriteLine(String.Format("{1} clientDirPackageNames dir path {0}", clientdirpath,DateTime.Now.ToString("s")));
            Trace.WriteLine(String.Format("{1} clientDirPackageNames count {0}", clientDirPackageNames.Length, DateTime.Now.ToString("s")));
            int index = 0;
            foreach (string filepath in localPackageNames)
            {
                allKnownFiles[index] = Path.GetFileName(filepath);
                Trace.WriteLine(String.Format("filepath {0}", filepath));
                index++;
            }
            
            foreach (string filepath in clientDirPackageNames)
            {
                Trace.WriteLine(String.Format("filepath client {0}", filepath));
                allKnownFiles[index] = Path.GetFileName(filepath);
                index++;
            }

            // Rewrites only hotfixInfo elements that are direct children of a root
            // hotfixInfoCollection. Here the location is the text of hotfixFullFileName, not the
            // location attribute used in cgmup files.
            var nodearray = originXmlDocument.SelectNodes(@"hotfixInfoCollection/hotfixInfo");
            foreach (XmlNode node in nodearray)
            {

                // Each hotfixInfo needs hotfixFullFileName with text. If it is missing,
                // SelectSingleNode returns null and .Value throws NullReferenceException, leaving
                // earlier nodes already changed.
                string location = node.SelectSingleNode(@"hotfixFullFileName/text()").Value;
                string[] locationParts = location.Split(new char[] { '/' });
                Trace.WriteLine(String.Format("+ModiFyLocation location {0}", location));
                string filename = null ;
                if (locationParts.Length >= 2)
                {
                    filename = Path.GetFileNameWithoutExtension(locationParts[locationParts.Length - 1]) + "." + locationParts[locationParts.Length - 2] + Path.GetExtension(locationParts[locationParts.Length - 1]);
                }
                // A bare name without "/" is used as it is, for example "setup.pkg1.mxx".
                if (locationParts.Length == 1)
                {
                    filename = locationParts[0];
                }
                    XmlElement element = (XmlElement)node;
                // Case-insensitive comparison against names from both the top directory and the
                // client subdirectory.
                if (Array.Exists(allKnownFiles, (s) => { return String.Compare(filename, s, true) == 0; }))
                {
                    Trace.WriteLine(String.Format("Uprava localserver na true {0}", filename));
                    //info o lokalnim serveru vyhodime
                    string newServerLocation = this.generateValvivexServerUrl(filename);
                    node.SelectSingleNode("hotfixFullFileName/text()").Value = newServerLocation;
                    element.SetAttribute("LocalServer", "true");
                    // A match in the client subdirectory overrides the flat URL. serverModule
                    // becomes the name of the folder holding the file, and when several client
                    // files match, the last one found wins.
                    foreach (string aPath in clientDirPackageNames)
                    {
                        if (Path.GetFileName(aPath).ToLower() == filename.ToLower())
                        {
                            element.SetAttribute("serverModule", Path.GetFileName(Path.GetDirectoryName(aPath)));
                            Trace.WriteLine(String.Format("serverModule {0}", aPath));
                            newServerLocation = this.generateValvivexServerClientServerModuleUrl(aPath);
                            Trace.WriteLine(String.Format("Uprava hotfixFullFileName u {0} {1}", filename,newServerLocation));
                            node.SelectSingleNode("hotfixFullFileName/text()").Value = newServerLocation;
                        }
                    }
                }
                else
                {
                    // An unknown package keeps its original location and is only marked as not on
                    // the local server.
                    element.SetAttribute("LocalServer", "false");
                }
            }
        }

        /// <summary>
        /// uvolni vsechny svoje zdroje
        /// </summary>
        /// <param name="disposing">boolean, zdali volame metodu sami</param>
        protected void Dispose(bool disposing)
        {
            // Dispose(false) does nothing, because disposed and mxxDirPath change only when
            // disposing is true.
            if (!disposed)
            {
                if (disposing)
                {

                    this.disposed = true;
                    this.mxxDirPath = null;

                }
            }
        }

        /// <summary>
        /// vrati url na server k danemu balicku v adresari client
        /// taj naformatuej lokci jak e ukceu ze databaze
        /// http:// cgmserver:35000/package/client/*admin*/cgmp_setup.mxx
        /// </summary>
        /// <param name="filePath">cela cesta k souboru</param>
        /// <returns></returns>
        private string generateValvivexServerClientServerModuleUrl(string filePath)
        {
            // Root of the client package tree; filePath is expected to start with it.
            string clientPackagesPath = CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.clientDir);
            // Strips the root and one separator, then turns backslashes into URL slashes. Root
            // "C:\pkg\client" and "C:\pkg\client\admin\setup.mxx" give "admin/setup.mxx". A
            // filePath shorter than the root plus one character throws
            // ArgumentOutOfRangeException.
            string filename = filePath.Substring(clientPackagesPath.Length + 1).Replace('\\', '/'); //+\ je pro oddeleni adresaru
            string retUrl = String.Format("{0}://{1}:{4}/{2}/{3}", transferProtocol, ServerHostNameResolver.GetServerHostName(), "package/client", filename, serverPort);

            return retUrl;
        }

        /// <summary>
        /// generuje url cgmserveru
        /// </summary>
        /// <param name="filename">skrze url budeme vyhledavat soubor v adresari package</param>
        /// <returns></returns>
        private string generateValvivexServerUrl(string filename)
        {
            // Flat form of the server URL: scheme, host, serverPort, then "package/<filename>".
            string retUrl = String.Format("{0}://{1}:{4}/{2}/{3}", transferProtocol,ServerHostNameResolver.GetServerHostName(), "package", filename,serverPort);
            return retUrl;
        }

    }

    /// <summary>
    /// Runs one synchronisation over a BitsManager and a set of cgmup files: the constructor
    /// validates the inputs, Synchronize does the work and Dispose clears the state.
    /// </summary>
    internal class SynchroniseUpdates : IDisposable
    {
        /// <summary>
        /// The caller's list itself, kept by reference; it decides which packages get downloaded.
        /// </summary>
        private List<string> cgmupPaths;
        /// <summary>
        /// Folder that downloads go into and that the garbage collection scans.
        /// </summary>
        private string packageDirPath;
        private bool disposed;
        private string dbidCgmupDir;
        private IValvivexServerConfig2 serverConfig;
        private BitsManager manager;
        /// <summary>
        /// Passed through to GarbagePackageCollector to decide whether the core cgmup file counts.
        /// </summary>
        private bool isMedicalNetActive;

        /// <summary>
        /// Inicializuje tridu SynchroniseUpdates
        /// </summary>
        /// <param name="packagedirpath">adresar s balicky</param>
        /// <param name="cgmuppaths">nazvy cgmup souboru</param>
        /// <param name="man">Manćer bitsjobs</param>
        public SynchroniseUpdates(string packagedirpath, List<string> cgmuppaths, BitsManager man, 
            IValvivexServerConfig2 serverConfig, string dbidCgmupDir, bool isMedicalNetActive)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+SynchroniseUpdates|{1}",ssIntf.DisplayName, DateTime.Now.ToString("s")));
            if (packagedirpath == null)
            {
                throw new ArgumentNullException("nebyl zadan adresar s balicky");
            }

            if (man == null)
            {
                throw new ArgumentNullException("parametr bitsmanager je null");
            }

            if (cgmuppaths == null)
            {
                throw new ArgumentNullException("nebyl zadan dbid");
            }

            if (serverConfig == null)
            {
                throw new ArgumentNullException("nebyl zadan serverConfig");
            }

            if (dbidCgmupDir == null)
            {
                throw new ArgumentNullException("nebyl zadan dbidCgmupDir");
            }

            this.serverConfig = serverConfig;
            this.dbidCgmupDir = dbidCgmupDir;
            this.isMedicalNetActive = isMedicalNetActive;
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|Arguments|{1}|{2}|{3}"
                ,ssIntf.DisplayName, DateTime.Now.ToString("s"), packagedirpath, string.Join(", ",cgmuppaths)));

            // Every listed cgmup file must exist at construction, or ArgumentException is thrown.
            // Later removal is not rechecked: Load would then throw inside checkForAddWebPackages,
            // and Synchronize would log that.
            foreach (string aValvivexUpPath in cgmuppaths)
            {
                if (!File.Exists(aValvivexUpPath))
                {
                    throw new ArgumentException(string.Format("soubor {0} s info o updatech neexistuje", aValvivexUpPath));
                }
            }

            this.packageDirPath = packagedirpath;
            this.cgmupPaths = cgmuppaths;
            this.manager = man;

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-SynchroniseUpdates|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// uvolni vsechny zdroje
        /// </summary>
        public void Dispose()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            this.Dispose(true);
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Dispose|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// Jedny vlastni synchronizacní metoda, která porovná jednotlivé balíčky a porovnává je
        /// </summary>
        public void Synchronize()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Synchronize|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            // One try covers every step. An exception from any step is logged and swallowed at the
            // end, the remaining steps are skipped, and Synchronize returns normally.
            try
            {
                Trace.WriteLineIf(ssIntf.Enabled, "zacatek Synchronize {0}", DateTime.Now.ToString());

                // pokud je havarovane, tak se tohle neprovadi
                BitsJobManager.ResumeJobs(this.manager);

                // pokud v tomto bode stahuju soubor a spustim bits, pak se vytvori job uploadu a null package type na mem poli privede k pádu na index out of bound jelikoz pocita s tim ze ty tam (a to jsou v tomto bode provadeni udelany tedy existuji v bits downloadu)
                BitsJobCreator jobCreator = new BitsJobCreator(this.manager);


                Dictionary<string, string> fileUrls;
                // Maps each derived local name to its download URL for packages not yet present in
                // packageDirPath.
                fileUrls = checkForAddWebPackages();
                // If the space check fails, no jobs are created, but completion and cleanup below
                // still run.
                if (DiskSpaceChecker.IsEnoughtSpaceForBitsjobs(manager, fileUrls, cgmupPaths))
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.IsEnoughtSpaceForBitsjobs=true|{1}",
                        ssIntf.DisplayName, System.DateTime.Now.ToString("s")));
                    foreach (KeyValuePair<string, string> aFile in fileUrls)
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.fileurl|{1}", ssIntf.DisplayName, aFile));
                        // finalFile is, for example, packageDir\setup.pkg1.mxx. A file still
                        // downloading is not yet on disk and reappears in fileUrls, and
                        // CreateBitsJob then skips it because a job with that name exists.
                        string finalFile = Path.Combine(this.packageDirPath, aFile.Key);
                        jobCreator.CreateBitsJob(aFile.Value, finalFile);
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|CreateBitsJob|{1}|{2}",
                            ssIntf.DisplayName, aFile.Value, finalFile));
                    }
                  }
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|WaitForCompleteJobs|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));
                // Runs before cleanup, so the files committed here are already on disk when
                // RemoveUnNeededFiles scans the directory.
                BitsJobManager.WaitForCompleteJobs(this.manager);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|...WaitForCompleteJobs done|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|starting file garbage collection|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));

				// The collector rebuilds the needed set from dbidCgmupDir and the AIS list, not
				// from cgmupPaths, so the two sets can differ.
				using (GarbagePackageCollector gbc = new GarbagePackageCollector(this.dbidCgmupDir, this.packageDirPath, this.serverConfig,isMedicalNetActive))
				{
					Trace.WriteLineIf(ssIntf.Enabled,
						string.Format("[{0}]|starting RemoveUnNeededFiles|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));
					// Files first, then jobs. A failed delete rethrows and skips
					// RemoveUnNeedBitsJobs, while failures in cancelling jobs are swallowed inside
					// that method.
					gbc.RemoveUnNeededFiles();

					Trace.WriteLineIf(ssIntf.Enabled,
						string.Format("[{0}]|starting RemoveUnNeedBitsJobs|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));
					gbc.RemoveUnNeedBitsJobs();
				}

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|finished file garbage collection|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("o")));
                Trace.WriteLineIf(ssIntf.Enabled, "konec Synchronize {0}", DateTime.Now.ToString());
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception: " + e.ToString());
            }

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Synchronize|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        /// <summary>
        /// uvolni vsechny zdroje
        /// </summary>
        /// <param name="disposing">booelan, uklada zda meoda je volana uzivatelskym kodem ci nikoliv</param>
        protected void Dispose(bool disposing)
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+Dispose^1|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Empties the caller's own list, since the field holds the same reference.
                    this.cgmupPaths.Clear();
                    this.packageDirPath = null;
                }
            }
            // Set even when disposing is false, so a later Dispose(true) skips the cleanup.
            this.disposed = true;
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|-Dispose^1|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
        }

        private Dictionary<string, string> checkForAddWebPackages()
        {
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}]|+checkForAddWebPackages|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            // Names currently on disk. Packages BITS is still downloading or has not yet completed
            // are absent here and are therefore requested again.
            string[] localPackageFilePath = Directory.GetFiles(this.packageDirPath, "*mxx");
            string[] localPackageNames = new string[localPackageFilePath.Length];

            Dictionary<string, string> fileUrls = new Dictionary<string, string>();

            try
            {
                //get packagenames;
                int index = 0;
                foreach (string aFullPath in localPackageFilePath)
                {
                    localPackageNames[index] = Path.GetFileName(aFullPath);
                    index++;
                }
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|.localPackageNames|{1}", ssIntf.DisplayName, string.Join(",", localPackageNames)));

                string localFileName;
                XmlDocument cgmupDocument = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities.
                cgmupDocument.XmlResolver = null;

                foreach (string cgmupfile in this.cgmupPaths)
                {
                    // One document reused per file; Load replaces its content each time.
                    cgmupDocument.Load(cgmupfile);
                    XmlNodeList hotfixColection = cgmupDocument.SelectNodes(@"//hotfixInfo");

                    foreach (XmlNode hotfixNode in hotfixColection)
                    {
                        XmlElement hotfixElement = (XmlElement)hotfixNode;
                        string fileUrl = hotfixElement.GetAttribute("location");
                        
                        string[] urlfragments = fileUrl.Split(new char[] { '/' });
                        localFileName = Path.GetFileNameWithoutExtension(urlfragments[urlfragments.Length - 1]) + "." + urlfragments[urlfragments.Length - 2] + Path.GetExtension(urlfragments[urlfragments.Length - 1]);
                        
                        // Case-insensitive, so "SETUP.pkg1.MXX" on disk counts as present for
                        // "setup.pkg1.mxx".
                        if (!Array.Exists(localPackageNames, (s) => { return String.Compare(localFileName, s, true) == 0; }))
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|setting fileUrls|{1}|{2}", ssIntf.DisplayName, localFileName, fileUrl));
                            // Indexer assignment, so a name seen in several hotfixes keeps the URL
                            // seen last instead of throwing on a duplicate key.
                            fileUrls[localFileName] = fileUrl;
                        }
                        else
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|NOT setting fileUrls|{1}|{2}", ssIntf.DisplayName, localFileName, fileUrl));
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                throw;
            }

            Trace.WriteLineIf(ssIntf.Enabled,
                String.Format("[{0}]|+checkForAddWebPackages|{1}|{2}|{3}",
                ssIntf.DisplayName, System.DateTime.Now.ToString("s"), String.Join(",", fileUrls.Keys), String.Join(",", fileUrls.Values)));

            return fileUrls;
        }

        /// <summary>
        /// Interface tracing switch keyed by the lowercase type name, enabled by default.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(SynchroniseUpdates).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(SynchroniseUpdates).ToString(), "1");
        /// <summary>
        /// Data tracing switch, disabled by default through the "0" default value.
        /// </summary>
        private static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(SynchroniseUpdates).Name.ToLowerInvariant() + "Data", "Protokoluje DATA rozhranni " + typeof(SynchroniseUpdates).ToString(), "0");

    }
}
