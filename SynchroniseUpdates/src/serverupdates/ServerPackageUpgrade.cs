/*
 * Finds downloaded server-side updates and installs them by starting the server's setup.exe.
 * Progress is tracked through log and report files under the server's web logs folder.
 * getDownloadedServerUpdates filters the update list down to https locations. installServerUpdate
 * installs one updateInfo, but only when InstallChecker allows it, and returns a serverStatusInfo
 * element with URLs to that run's log and report. installServerUpdates passes every hotfix to a
 * single setup run that logs to install.log. Clean deletes the .log and .txt files that
 * InstallChecker reads as "running" and "done", so it resets that state. Setup is started but
 * never waited for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.BZip2;
using System.ComponentModel;
using System.Web;
using System.Security.Cryptography;
using valvivex.lib;
using System.ServiceProcess;
using valvivex.servermanager;
using valvivex.serverupdatelib;
using SynchroniseUpdates;


namespace serverupdates
{
    /// <summary>
    ///  A class that update cgmserver packages
    /// </summary>
    public class ServerPackageUpgrade
    {
        /// <summary>
        /// A trace switch enabled by default ("1"), gating the timing lines written after setup
        /// starts.
        /// </summary>
        private static readonly BooleanSwitch ssIntf = new BooleanSwitch(typeof(ServerPackageUpgrade).Name.ToLowerInvariant(), "getDownloadedServerUpdates rozhranni " + typeof(ServerPackageUpgrade).ToString(), "1");

        /// <summary>
        /// The constructor is private because every member is static.
        /// </summary>
        private ServerPackageUpgrade()
        {
        }

        /// <summary>
        /// Quotes one argument by the Windows command-line rules. Backslashes before a quote are
        /// doubled plus one escape, and trailing backslashes are doubled before the closing quote.
        /// Examples: C:\a b\ becomes "C:\a b\\", a"b becomes "a\"b", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        ///<summary>
        ///vyhodi z mxxdir vsechny instalacni logy a reporty
        ///</summary>
        public static void Clean()
        {
            // Each file is deleted on its own; a failure is only traced, so one locked log does
            // not stop the rest.
            string[] installlogs = Directory.GetFiles(CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.InstallLogs), "*.log");
            foreach (string installlog in installlogs)
            {
                try
                {
                    File.Delete(installlog);
                }
                catch 
                {
                    Trace.WriteLine(string.Format("Selhalova mazani souboru {0}", installlog));
                }
            }


            // Report files are removed the same way, which lets InstallChecker allow a revision
            // again.
            string[] reportfilelogs = Directory.GetFiles(CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.ReportFileLogs), "*.txt");
            foreach (string reportfilelog in reportfilelogs)
            {
                try
                {
                    File.Delete(reportfilelog);
                }
                catch
                {
                    Trace.WriteLine(string.Format("Selhalo mazani souboru {0}", reportfilelog));
                }
            }


        }

        /// <summary>
        /// vrati stazene aktualizace serverove casti dostupne pres https
        /// </summary>

        public static XmlElement getDownloadedServerUpdates(string updatesdocPath, string mxxdirpath)
        {
            XmlDocument updatedoc = new XmlDocument();
            // Both missing inputs throw ArgumentException before anything is loaded.
            if (!File.Exists(updatesdocPath))
            {
                throw new ArgumentException(string.Format("Soubor {0} s dostupnými aktualizacemi neexistuje.", updatesdocPath));
            }
            if (!Directory.Exists(mxxdirpath))
            {
                throw new ArgumentException(string.Format("Adresář {0} s staženými soubory neexistuje.", mxxdirpath));
            }

            updatedoc.Load(updatesdocPath);

            // The loaded list is passed through locationUpdatesXmlUpdater for the download folder
            // and https before server updates are read from it.
            locationUpdatesXmlUpdater fixter = new locationUpdatesXmlUpdater(mxxdirpath, ComunicationTransferProtcol.https);
            fixter.ModiFyLocation(updatedoc);

            ServerUpdates.ServerUpdates serverUpdatesReader = new ServerUpdates.ServerUpdates(updatedoc);
            XmlElement updatesel = serverUpdatesReader.GetServerUpdates();
            // sloucen dokument serverupdates tak aby obsahoval jen https upgrady serverove casti 
            XmlDocument resultDoc = new XmlDocument();
            // The result always has a ServerPartUpdates root, which stays empty when there are no
            // server updates or none over https.
            resultDoc.LoadXml("<ServerPartUpdates/>");

            if(updatesel != null)
            {
            // The ".//" XPath matches updateInfo at any depth under updatesel, not only its direct
            // children, and stays under it.
            foreach (XmlNode node in updatesel.SelectNodes(".//updateInfo"))
            {
                // An updateInfo without hotfixInfo/@location throws NullReferenceException here.
                string softwareUpdatePathNew = node.SelectSingleNode("hotfixInfo/@location").Value;

                if (softwareUpdatePathNew.ToLower().Contains("https://")) 
                {
                    resultDoc.DocumentElement.AppendChild(resultDoc.ImportNode(node, true).CloneNode(true));
                }               

            }
            }



           


            return resultDoc.DocumentElement;
        }

        public static XmlElement installServerUpdate(XmlElement el)
        {
            XmlDocument buf = new XmlDocument();
            // Copying the element into its own document makes it the root, so the XPath
            // "updateInfo/hotfixInfo" only works when el is an updateInfo element; otherwise
            // hotfixInfoel is null and the next line throws.
            buf.AppendChild(buf.ImportNode(el, true).CloneNode(true));
            Trace.WriteLine($"document {buf.OuterXml}");
            XmlElement hotfixInfoel = (XmlElement)buf.SelectSingleNode("updateInfo/hotfixInfo");

            string productcode = hotfixInfoel.GetAttribute("productCode");
            Trace.WriteLine($"hotfixinfoel {hotfixInfoel.OuterXml}");
            string locations = null;

            DirectoryInfo cgmxmlpath = new DirectoryInfo(CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.ConfigRoot));
            DirectoryInfo cgminstalldirpath = cgmxmlpath.Parent.Parent;
            string deployxmlpath = Path.Combine(cgminstalldirpath.FullName, "deploy.xml");
            string logdirpath = CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.InstallLogs);
            string installLogPath = null;
            string setupDirPath = Path.Combine(cgminstalldirpath.FullName, "setup.exe");

            string revision = hotfixInfoel.GetAttribute("revision").TrimEnd('}').TrimStart('{');
            installLogPath = Path.Combine(logdirpath, $"{revision}.log");

            string mxxdirpath = CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.ReportFileLogs);
            string reportfilepath = Path.Combine(mxxdirpath, $"{revision}.txt");
            // Both folders are created first, because the checker lists the log folder and setup
            // writes into both.
            if (!Directory.Exists(logdirpath))
                Directory.CreateDirectory(logdirpath);
            if (!Directory.Exists(mxxdirpath))
                Directory.CreateDirectory(mxxdirpath);

            InstallChecker.InstallChecker checker = new InstallChecker.InstallChecker();
            // The log path passed here is also the file setup writes (-l), so a started install
            // shows as Running on the next call.
            InstallChecker.InstallChecker.InstallInfo installinfo = checker.CanInstall(installLogPath, reportfilepath, deployxmlpath, productcode);
            if (installinfo == InstallChecker.InstallChecker.InstallInfo.CanRun)
            {
                string msipath = hotfixInfoel.GetAttribute("location");
                // Concatenating onto null yields just this location.
                locations += msipath;
                Trace.WriteLine($"location {msipath}");


                if (locations != null)
                {
                    locations = locations.TrimEnd('|');

                    // The -l and -z arguments give setup the same log and report paths the checker
                    // watches, so a finished run is later seen as AlreadyInstalled.
                    string arguments = string.Format("-b -g 4 -l {0} -i -z {1}", QuoteArgument(installLogPath), QuoteArgument(reportfilepath));
                    arguments += string.Format(" -y {0}", QuoteArgument(locations));
                    Trace.WriteLine(string.Format("[{0}]|InstallServerUpdates|logpath {1}| cmd{2} args {3}", " ", installLogPath, setupDirPath, arguments));
                    Process setupProcess = new Process();
                    setupProcess.StartInfo.Arguments = arguments;
                    setupProcess.StartInfo.CreateNoWindow = true;
                    setupProcess.StartInfo.UseShellExecute = false;
                    setupProcess.StartInfo.FileName = setupDirPath;
                    // Start does not wait for setup, so the returned status only says the run was
                    // launched.
                    bool result = setupProcess.Start();
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-InstallServerUpdates|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), result.ToString()));

                    // vratit parametry cgmserveru                    
                    buf.LoadXml("<serverStatusInfo/>");
                    string httpsHost = string.Format("https://{0}:12343/", ServerHostNameResolver.GetServerHostName());
                    string installLogUrlValue = string.Format("{0}{1}/{2}", httpsHost, Path.GetFileName(logdirpath), Path.GetFileName(installLogPath));
                    string reportFileUrlValue = string.Format("{0}{1}/{2}/{3}", httpsHost, Path.GetFileName(logdirpath), Path.GetFileName(mxxdirpath), Path.GetFileName(reportfilepath));

                    buf.DocumentElement.SetAttribute("installLogUrl", installLogUrlValue);
                    buf.DocumentElement.SetAttribute("reportFileUrl", reportFileUrlValue);
                    // In this branch installInfo is always CanRun.
                    buf.DocumentElement.SetAttribute("installInfo", installinfo.ToString());
                    return buf.DocumentElement;
                }
            }
            else
            {
                // When the checker refuses, no process starts and the element carries only the
                // reason.
                buf.LoadXml("<serverStatusInfo/>");
                buf.DocumentElement.SetAttribute("installInfo", installinfo.ToString());
                return buf.DocumentElement;
            }


            // Reached only when no location was collected.
            return null;
        }

        public static string installServerUpdates(XmlElement el)
        {
            XmlDocument buf = new XmlDocument();
            buf.AppendChild(buf.ImportNode(el, true).CloneNode(true));
            string locations = null;

            DirectoryInfo cgmxmlpath = new DirectoryInfo(CgmserverInfo.GetMxxDirPath(CgmserverInfo.DirType.ConfigRoot));
            DirectoryInfo cgminstalldirpath = cgmxmlpath.Parent.Parent;
            // Here the log folder is installpath\data, and the log lands at
            // data\web\logs\install.log, which differs from the per-revision logs above.
            string logdirpath = cgmxmlpath.Parent.FullName;
            string installLogPath = Path.Combine(logdirpath, @"web\logs\install.log");

            string setupDirPath = Path.Combine(cgminstalldirpath.FullName, "setup.exe");

            //** delete install.log                    
            if (!Directory.Exists(logdirpath))
                Directory.CreateDirectory(logdirpath);

            // An old log is removed so the new run's log is not mixed with it. A failed delete is
            // traced and the install continues anyway.
            if (File.Exists(installLogPath))
            {
                // smaz log 
                // uvedome informace o selhani mazani ale dal nevyhazujeme vyjimku aby revert doktra proslo dal 
                try
                {
                    File.SetAttributes(installLogPath, FileAttributes.Normal);
                    File.Delete(installLogPath);
                }
                catch (Exception ex)
                {

                    Trace.WriteLine(string.Format("Exception pri mazani instal logu serverovych balicku: {0}", ex.ToString()));


                }
            }
            // Every hotfixInfo of every updateInfo child is collected and joined with '|'; for
            // example "a|b|" is trimmed to "a|b" and passed to -y.
            foreach (XmlNode hotfixNode in buf.DocumentElement.SelectNodes("updateInfo/hotfixInfo"))
            {
                XmlElement hotfixInfoEl = (XmlElement)hotfixNode;
                string msipath = hotfixInfoEl.GetAttribute("location");
                locations += msipath + "|";
                Trace.WriteLine(string.Format("location {0}", msipath));
            }

            // Null means no hotfixInfo was found, so setup is not started and null is returned.
            if (locations != null)
            {
                locations = locations.TrimEnd('|');

                string arguments = string.Format("-b -g 4 -l {0}", QuoteArgument(installLogPath));
                arguments += string.Format(" -y {0}", QuoteArgument(locations));
                Trace.WriteLine(string.Format("[{0}]|InstallServerUpdates|logpath {1}| cmd{2} args {3}", " ", installLogPath, setupDirPath, arguments));
                Process setupProcess = new Process();
                setupProcess.StartInfo.Arguments = arguments;
                setupProcess.StartInfo.CreateNoWindow = true;
                setupProcess.StartInfo.UseShellExecute = false;
                setupProcess.StartInfo.FileName = setupDirPath;
                bool result = setupProcess.Start();
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-InstallServerUpdates|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), result.ToString()));

                // The caller gets the log path to follow the run, since setup is not awaited.
                return installLogPath;
            }

            return null;
        }
    }
}
