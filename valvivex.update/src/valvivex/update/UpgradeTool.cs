/*
 * Finds the update packages that apply to an installed product and installs them. Packages come
 * from a local update directory, from an XML list downloaded from a web URL, or from a package
 * document the caller supplies. GetUpdatesFromApplicationServer and GetWebUpdates build an
 * updateInfo element whose hotfixInfo children carry consecutive order attributes, and they add
 * run settings such as uilevel, restartApplication and waitProcessId as attributes. They pass the
 * element to viewUpdatesInfo, which shows a summary, asks when told to, and calls InstallUpdates.
 * InstallUpdates reads the attributes back, picks either a maintenance service or an update.exe,
 * setup.exe or publish.exe command line from the product's setup directory, and stores any
 * returned process id in a pidstring attribute. The availablePackagesXml field keeps the last
 * element built by GetXmlDocumentOfApplicablePackages, and GetDownloadCommand reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.IO;
using conftool;
using valvivex.constants;
using BuildInstall;
using System.ServiceProcess;
using System.Linq;


namespace valvivex.update
{
    /// <summary>
    /// Rozhravi tool pro instalaci aktualizaci
    /// </summary>
    public class UpgradeTool : IUpgradeTool, IServerUpdatsRemotely
    {
        /// <summary>
        /// Update name checked by windowsUpdateHelper.IsInstalled in InstallUpdates, and only when
        /// the service route is not taken. When it is reported installed, even packages that need
        /// only rsUser rights are run through setup.exe instead of update.exe.
        /// </summary>
        private readonly string KBNAME = "KB2918614";

        /// <summary>
        /// Last package element produced by a GetXmlDocumentOfApplicablePackages overload, or null
        /// when none applied. GetDownloadCommand looks up hotfixInfo order, location and
        /// neededRights in it. The public setter lets a caller supply the element directly.
        /// </summary>
        private XmlElement availablePackagesXml;
        public XmlElement AvailablePackagesXml
        {
            get { return availablePackagesXml; }
            set { availablePackagesXml = value; }
        }

        /// <summary>
        /// Trace switch named after the lowercased class name, off by default ("0"). Every
        /// Trace.WriteLineIf in this class is gated on it, while exception traces and a few result
        /// lines use Trace.WriteLine and are written regardless.
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(UpgradeTool).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(UpgradeTool).ToString(), "0");

        /// <summary>
        /// prida do builderu popis balicku z xml
        /// </summary>
        /// <param name="serverUpdates">true server part updaty, false klient update</param>
        public static void getPackageViewInfo(XmlElement updateInfoElement, StringBuilder builder, bool serverUpdates)
        {
            // XmlNodeList cannot be sorted in place, so the nodes are copied into a List first.
            XmlNodeList hotfixInfos = updateInfoElement.SelectNodes("hotfixInfo");
            List<XmlNode> hotfixNodes = new List<XmlNode>();
            foreach (XmlNode node in hotfixInfos)
            {
                hotfixNodes.Add(node);
            }

            // Orders entries of different products newest first, and entries of the same product
            // by their order attribute, before any text is appended.
            hotfixNodes.Sort(CompareHotfixInfosBySaveDateAndOrder);
            foreach (XmlElement hotfixInfo in hotfixNodes)
            {
                string name = hotfixInfo.GetAttribute("name");


                string description = hotfixInfo.GetAttribute("description");

                // The attribute must be exactly 14 digits in the form yyyyMMddHHmmss. A missing or
                // differently shaped value makes ParseExact throw FormatException, which stops the
                // whole summary. The date is shown in dd.MM.yyyy form.
                DateTime saveDate = DateTime.ParseExact(hotfixInfo.GetAttribute("lastSaveDateString"), "yyyyMMddHHmmss", null);
                // A newline goes before every entry once the builder holds any text, including the
                // heading a caller appended, so each entry starts on its own line and no newline
                // trails the last one.
                if (builder.Length > 0)
                {
                    builder.Append(Environment.NewLine);
                }
                // A named entry is a hotfix. An entry with an empty name is treated as a full
                // installation.
                if (!string.IsNullOrEmpty(name))
                {
                    builder.Append(string.Format("hotfix: {0}, popis {1}, datum {2}", name, description, saveDate.ToString("dd.MM.yyyy")));
                }
                else
                {
                    // For full installations, server-side lists show the description followed by
                    // the date, while client-side lists show only the date. The name argument is
                    // passed but not used in either format.
                    if (serverUpdates)
                    {
                        builder.Append(string.Format("{1} plná instalace, datum {2}", name, description, saveDate.ToString("dd.MM.yyyy")));
                    }
                    else
                    {
                        builder.Append(string.Format("plná instalace, datum {2}", name, description, saveDate.ToString("dd.MM.yyyy")));
                    }
                }
            }
        }

        // Balicky ruznych produktu radi sestupne podle data ulozeni, balicky stejneho produktu podle poradi.
        private static int CompareHotfixInfosBySaveDateAndOrder(XmlNode x, XmlNode y)
        {
            // Both nodes are cast to XmlElement, so a non-element node in the list would throw
            // InvalidCastException during the sort.
            XmlElement xel = (XmlElement)x;
            XmlElement yel = (XmlElement)y;
            string pc1 = xel.GetAttribute("productCode");
            string pc2 = yel.GetAttribute("productCode");
            int comparison = 0;
            if (pc1 != pc2)
            {
                string saveDate1 = xel.GetAttribute("lastSaveDateString");
                string saveDate2 = yel.GetAttribute("lastSaveDateString");
                // The fixed-width yyyyMMddHHmmss strings compare as text in date order. Comparing
                // the second value to the first reverses the result, so a later save date sorts
                // earlier.
                comparison = saveDate2.CompareTo(saveDate1);
            }
            else
            {
                string order1 = xel.GetAttribute("order");
                string order2 = yel.GetAttribute("order");
                // Order values are compared as text, not as numbers, so "10" sorts before "2".
                // This matches numeric order only while every order has the same number of digits.
                comparison = order1.CompareTo(order2);
            }

            return comparison;
        }


        public static string GetSetupComponentDirectory(string productCode, string setupComponentGuid)
        {
            // Entry and exit traces carry the product code and component GUID, and the exit trace
            // also carries the resolved directory.
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetSetupComponentDirectory|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("o"), productCode, setupComponentGuid));

            // The buffer starts at 4096 characters. MsiGetComponentPath takes its size by
            // reference and writes the length of the returned path back into pathBufferSize.
            StringBuilder pathBuffer = new StringBuilder(4096);
            int pathBufferSize = pathBuffer.Capacity;
            // Only the default, local and source install states are accepted. Any other returned
            // state, such as an absent or unknown component, raises InvalidOperationException
            // naming the product code.
            switch (Dialog.Win32.Msi.MsiGetComponentPath(productCode, setupComponentGuid, pathBuffer, ref pathBufferSize))
            {
                case Dialog.Win32.Msi.INSTALLSTATE_DEFAULT: break;
                case Dialog.Win32.Msi.INSTALLSTATE_LOCAL: break;
                case Dialog.Win32.Msi.INSTALLSTATE_SOURCE: break;
                default:
                    throw new InvalidOperationException(String.Format("selhalo nacteni cesty komponenty setup.exe - productcode{0} ", productCode));
            }

            // Truncates the StringBuilder to the length MSI reported, so no leftover characters
            // follow the path.
            pathBuffer.Length = pathBufferSize; // snizime velikost bufferu na velikost vraceneho retezce
            // Appending "." lets GetDirectoryName handle both shapes of returned path. For
            // example, "c:\app\setup.exe" becomes "c:\app\setup.exe." and yields "c:\app", and
            // "c:\app\" becomes "c:\app\." and also yields "c:\app". The result is lowercased.
            string setupDirectoryPath = Path.GetDirectoryName(pathBuffer.ToString().ToLower() + ".");

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetSetupComponentDirectory|{1}|{2}|{3}|{4}", ssIntf.DisplayName, DateTime.Now.ToString("o"), productCode, setupComponentGuid, setupDirectoryPath));

            return setupDirectoryPath;
        }


        /// <summary>
        ///  metoda vytvori xml dokument, do kterého se seradi UpdatePackages podle datumu posledniho zapisu vzestupně - pokud se pouzije InstallUpdates je nutne updatePackages poslat v tehle strukture
        /// </summary>
        /// <param name="updatePackages">hotove updatepackages nevpravidle serazene</param>
        /// <returns>XmlElement s updatePackages ve vypsanem poradi</returns>
        public XmlElement CreateXmlDocumentWithUpdatePackages(ICollection<IInstallInfo> updatePackages)
        {
            // Null or empty input returns null without creating a document. Callers test for null
            // to mean that nothing applies.
            XmlElement updateInfoEl = null;

            if (updatePackages == null || updatePackages.Count == 0)
                return updateInfoEl;
            var doc = new XmlDocument();
            updateInfoEl = doc.CreateElement("updateInfo");
            // Order numbers start at 0 and rise by one per package in sorted order. For three
            // packages they are "0", "1" and "2".
            int orderId = 0;
            List<IInstallInfo> tmplist = new List<IInstallInfo>(updatePackages);
            // Sorts a copy so the caller's collection keeps its own order.
            // compareIInstallInfoByDateAndName puts packages named "brevir" last and sorts the
            // rest by save date, oldest first.
            tmplist.Sort(compareIInstallInfoByDateAndName);
            foreach (IInstallInfo updatePackage in tmplist)
            {
                XmlElement updatePackageXml = InstallInfoXml.ToXml(updatePackage, doc);
                // installClientparts fetches hotfixInfo children by exactly these consecutive
                // order values, so this numbering decides the sequence in which locations are
                // passed to the installer.
                updatePackageXml.SetAttribute("order", orderId.ToString());
                // ImportNode with deep true appends a full copy of the serialized package under
                // updateInfo.
                updateInfoEl.AppendChild(doc.ImportNode(updatePackageXml, true));
                ++orderId;
            }

            return updatePackages.Count > 0 ? updateInfoEl : null;
        }

        public string GetDownloadCommand(List<string> orders)
        {
            // An empty list returns null. Otherwise every order must match a hotfixInfo in
            // availablePackagesXml that has both neededRights and location attributes, or the
            // Value access throws.
            if (orders.Count > 0)
            {
                string locations = null;
                // Sorts the caller's list in place, as text, which fixes the order of the
                // locations in the returned command.
                orders.Sort();
                bool needsAdministrator = false;
                foreach (string order in orders)
                {
                    // Any one package whose neededRights equals rsAdministrator, in any letter
                    // case, switches the whole command to setup.exe.
                    if (availablePackagesXml.SelectSingleNode(string.Format("//hotfixInfo[@order=\"{0}\"]/@neededRights", order)).Value.ToLower() == "rsAdministrator".ToLower())
                    {
                        needsAdministrator = true;
                    }
                    // Locations are joined with '|', and the trailing separator is trimmed
                    // afterwards. For example, orders "1" and "0" with locations A and B, both
                    // rsUser, give "update.exe -d B|A" when order 0 is B.
                    locations = locations + availablePackagesXml.SelectSingleNode(string.Format("//hotfixInfo[@order=\"{0}\"]/@location", order)).Value + "|";
                }
                if (!needsAdministrator)
                {
                    return "update.exe -d " + locations.TrimEnd('|');
                }
                return "setup.exe -d " + locations.TrimEnd('|');
            }
            return null;
        }


        private int compareIInstallInfoByDateAndName(IInstallInfo x, IInstallInfo y)
        {
            int comparison = 0;
            // Both LastSaveDateString values must be in yyyyMMddHHmmss form, or ParseExact throws
            // and the sort fails.
            DateTime xdate = DateTime.ParseExact(x.LastSaveDateString, "yyyyMMddHHmmss", null);
            DateTime ydate = DateTime.ParseExact(y.LastSaveDateString, "yyyyMMddHHmmss", null);

            // The name test ignores case. When both or neither package is "brevir", they compare
            // by date, oldest first. Otherwise the "brevir" one sorts after the other, so an old
            // "brevir" package (x) against a newer other package (y) returns 1 and still comes
            // later.
            if ((x.Name.ToLower() == y.Name.ToLower() && x.Name.ToLower() == "brevir") || (x.Name.ToLower() != "brevir" && y.Name.ToLower() != "brevir"))
            {
                // Equal dates give 0, and List.Sort is not stable, so packages with the same save
                // date may come out in any relative order.
                if (xdate.CompareTo(ydate) != 0)
                {
                    comparison = xdate.CompareTo(ydate);
                }
                else
                {
                    comparison = 0;
                }
            }
            else if (x.Name.ToLower() == "brevir")
            {
                comparison = 1;
            }
            else if (y.Name.ToLower() == "brevir")
            {
                comparison = -1;
            }
            else
            {
                comparison = 0;
            }

            return comparison;
        }

        /// <summary>
        /// Same lookup as the full overload, with the summary dialog enabled and no
        /// Hfx2InstallStruct to receive the result.
        /// </summary>
        public bool GetUpdatesFromApplicationServer(string productCode, string deployXmlPath, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype, string reportfilePath, bool downgrade)
        {
            return GetUpdatesFromApplicationServer(productCode, deployXmlPath, dialogupPath, serverversion, logFileName, msiParameters, restartApplication, uilevel, nettype, reportfilePath, downgrade, true, null);
        }

        /// <summary>
        /// Optional out-holder for GetUpdatesFromApplicationServer. Result receives the same
        /// updateInfo element that is later shown and installed, or null when no package applies.
        /// </summary>
        public sealed class Hfx2InstallStruct
        {
            public int Cnt
            {
                get
                {
                    // Counts child nodes of Result, which are the hotfixInfo copies added by
                    // CreateXmlDocumentWithUpdatePackages. A null Result counts as 0.
                    return Result == null ? 0 : Result.ChildNodes.Count;
                }
            }
            public XmlElement Result { get; set; }
        }

        public bool GetUpdatesFromApplicationServer(string productCode, string deployXmlPath, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype, string reportfilePath, bool downgrade, bool viewDialog = true, Hfx2InstallStruct hfx2Install = null)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetUpdatesFromApplicationServer|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}", ssIntf.DisplayName, DateTime.Now.ToString("o"), productCode, deployXmlPath, dialogupPath == null ? "" : dialogupPath, serverversion, logFileName, msiParameters, restartApplication, uilevel, nettype, viewDialog));
            bool result = false;
            try
            {
                // Both the product code and the update directory are required. A null or empty
                // value throws before any package is read.
                if (string.IsNullOrEmpty(productCode))
                {
                    throw new ArgumentNullException("Byl spatne zadan productcode");
                }
                if (string.IsNullOrEmpty(dialogupPath))
                {
                    throw new ArgumentNullException("Nebyla zadana cesta k adresaři z aktualizacemi");
                }

                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|+GetUpdatesFromDirectory Zacatek {5} GetUpdatesFromDirectory - ziskavani updatu s dialogup volane parametry productcode:{1}|deployxmlpath:{2}|dialogup:{3}|serverversion:{4}|logfilename{6}|msiparameters{7}|restartApplication{8}|uilevel{9}| nettype {10}] ]",
                        ssIntf.DisplayName,
                        "",
                        deployXmlPath,
                        dialogupPath == null ? "" : dialogupPath,
                        serverversion,
                        DateTime.Now.ToString("o"),
                        logFileName,
                        msiParameters == null ? "" : msiParameters,
                        restartApplication,
                        uilevel == null ? "" : uilevel.ToString(),
                        nettype == null ? "" : nettype
                    ));
                // Directory lookup through ApplicablePackages, with the web-related arguments
                // passed as null. serverversion, nettype and downgrade are passed straight
                // through.
                ApplicablePackages ap = new ApplicablePackages();
                ICollection<IInstallInfo> applicablePackages = ap.GetApplicablePackages(productCode, deployXmlPath, dialogupPath, null, null, serverversion, null, nettype, downgrade);
                // Null when no package applies. In that case no attributes are added and
                // viewUpdatesInfo reports that nothing is available.
                XmlElement updateInfoElement = CreateXmlDocumentWithUpdatePackages(applicablePackages);

                // Result holds a reference to the element, not a copy, so the run attributes set
                // below are also visible through hfx2Install.Result.
                if(hfx2Install != null)
                {
                    hfx2Install.Result = updateInfoElement;
                }

                StringBuilder sb = new StringBuilder();
                // The element is serialized for the trace before the run attributes are added, so
                // the traced XML lists only the packages.
                XmlWriter writer = XmlWriter.Create(sb);

                if (updateInfoElement != null)
                {
                    updateInfoElement.WriteTo(writer);
                    writer.Close();
                }
                if (updateInfoElement != null)
                {
                    // InstallUpdates reads these attributes back from the same element to build
                    // the installer command line.
                    updateInfoElement.SetAttribute("restartApplication", restartApplication);
                    updateInfoElement.SetAttribute("uilevel", uilevel);
                    updateInfoElement.SetAttribute("logFileName", logFileName);
                    updateInfoElement.SetAttribute("msiParameters", msiParameters);
                    // reportFile is written only for a non-empty path. An empty attribute would
                    // otherwise be read back as an empty string, which InstallUpdates already
                    // treats as no report.
                    if (reportfilePath != null && reportfilePath != "")
                    {
                        updateInfoElement.SetAttribute("reportFile", reportfilePath);
                    }
                    // The current process id is passed to the installer as "-d", or to the service
                    // as the process to wait for.
                    Process currentProcess = Process.GetCurrentProcess();
                    updateInfoElement.SetAttribute("waitProcessId", currentProcess.Id.ToString());
                }
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|{2}-GetUpdatesFromDirectory Vysledek:{1}|] ]",
                        ssIntf.DisplayName,
                        sb.ToString(),
                        DateTime.Now.ToString("o")
                    ));
                var isRestartNecessary = false;
                // A uilevel of exactly "1" is the only case in which the Yes/No confirmation is
                // shown. Any other value installs without asking when the dialog mode is on.
                if (uilevel == "1")
                {
                    isRestartNecessary = true;
                }

                // With viewDialog, viewUpdatesInfo may prompt and then installs. Without it,
                // nothing is shown or installed, and the return value only tells whether client
                // packages exist.
                result = viewDialog ? viewUpdatesInfo(updateInfoElement, false, isRestartNecessary, true) : viewUpdatesInfo(updateInfoElement, false, false, false);
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{2}-GetUpdatesFromDirectory result:{1}|] ]", ssIntf.DisplayName, result.ToString(), DateTime.Now.ToString("o")));
            }
            catch (Exception e)
            {
                // Logs the full exception and rethrows it unchanged, so callers still see the
                // original error and stack.
                Trace.WriteLine(String.Format("Exception: {0}", e.ToString()));
                throw;
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetUpdatesFromApplicationServer|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), result));
            return result;
        }

        public bool GetWebUpdates(string productCode, string deployxmlpath, string username, string password, string url, string dialogupPath, string serverversion, string logFileName, string msiParameters, string restartApplication, string uilevel, string nettype)
        {
            bool result = false;
            try
            {
                // The password argument is not written to the trace. A fixed "***" stands in its
                // place.
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|Zacatek GetUpdatesFromWeb - ziskavani updatu s webu volane parametry productcode:{1}|deployxmlpath:{2}|username:{3}|password:{4}|url:{5}|dialogup:{6}|serverversion:{7}|logfilename{8}|msiparameters|restartApplication{8}|uilevel{9}|nettype{10}|servername{11}] ]",
                        ssIntf.DisplayName,
                        productCode,
                        deployxmlpath,
                        username,
                        "***",
                        url,
                        dialogupPath == null ? "" : dialogupPath,
                        serverversion,
                        logFileName,
                        msiParameters,
                        restartApplication,
                        uilevel.ToString(),
                        nettype == null ? "" : nettype)
                    );

                // Downloads the package list from url and returns an updateProductInfo element
                // that may hold both server parts and a client updateInfo child, or null when
                // neither applies.
                XmlElement node = GetXmlDocumentOfApplicablePackages(productCode, username, password, deployxmlpath, dialogupPath, serverversion, url, nettype, false);

                XmlDocument updateInfoDocument = new XmlDocument();
                XmlNode updateInfoElement = null;
                if (node != null)
                {
                    // The outer element is also marked with KillGoblin, but InstallUpdates reads
                    // the flag from the inner updateInfo element set below.
                    node.SetAttribute("KillGoblin", "True");
                    // Client packages sit in the updateInfo child. It is absent when only server
                    // parts were found.
                    updateInfoElement = node.SelectSingleNode("updateInfo");
                }

                XmlElement updateInfoEl = updateInfoElement != null ? (XmlElement)updateInfoElement : null;
                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb);
                if (updateInfoEl != null)
                {
                    updateInfoEl.SetAttribute("restartApplication", restartApplication);
                    // With a central update directory, its path is stored and InstallUpdates
                    // switches to publish.exe. Otherwise the local uilevel, log file and MSI
                    // parameters are stored for update.exe or setup.exe.
                    if (!string.IsNullOrEmpty(dialogupPath))
                    {
                        updateInfoEl.SetAttribute("centralUpdateDirectory", dialogupPath);
                    }
                    else
                    {
                        updateInfoEl.SetAttribute("uilevel", uilevel);
                        updateInfoEl.SetAttribute("logFileName", logFileName);
                        updateInfoEl.SetAttribute("msiParameters", msiParameters);
                    }
                    Process currentProcess = Process.GetCurrentProcess();
                    updateInfoEl.SetAttribute("waitProcessId", currentProcess.Id.ToString());
                    // InstallUpdates ends the Dialog.Goblin processes whenever this attribute is
                    // non-empty, before any installer starts.
                    updateInfoEl.SetAttribute("KillGoblin", "True");
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|- nastavuji kill goblina:|] ]", ssIntf.DisplayName));
                    updateInfoEl.WriteTo(writer);
                    writer.Close();
                }
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|- VysledGetUpdatesFromWebek:{1}|] ]", ssIntf.DisplayName, sb.ToString()));
                // The outer element is passed so that server parts are shown and installed as
                // well. Both the empty-list message and the Yes/No prompt are enabled.
                result = viewUpdatesInfo(node, true, true);
                Trace.WriteLine(string.Format("[{0}|-GetUpdatesFromWeb result:{1}|] {2}]", ssIntf.DisplayName, result.ToString(), DateTime.Now.ToString()));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("Exception: {0}", e.ToString()));
                throw;
            }
            return result;
        }

        /// <summary>
        /// Filters a caller-supplied package document against the installed instances of
        /// productCode using an upgrade strategy name. It stores the result in availablePackagesXml
        /// and returns it, or null.
        /// </summary>
        public XmlElement GetXmlDocumentOfApplicablePackages(string productCode, string deployxmlpath, XmlDocument availablepackages, string serverversion, string nettype, string dialogup, string upgradeStrategy)
        {
            try
            {
                // Only null is rejected here. An empty product code passes on to WebPackages.
                if (productCode == null)
                {
                    throw new ArgumentNullException("nebyl zadan productcode");
                }
                if (availablepackages == null)
                {
                    throw new ArgumentNullException("nebyl zadan xml document s hotfixy");
                }

                // Serializes the whole input document only to put it in the entry trace. The same
                // StringBuilder variable is reused for the result trace further down.
                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb);
                availablepackages.WriteTo(writer);
                writer.Close();
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|Zacatek {5} +GetXmlDocumentOfApplicablePackages - ziskavani updatu volane parametry productcode:{1}|deployxmlpath:{2}|serverversion:{3}|availablepackages:{4} nettype{6}|dialogup{7}] ]",
                        ssIntf.DisplayName,
                        productCode,
                        deployxmlpath,
                        serverversion,
                        sb.ToString(),
                        DateTime.Now.ToString("o"),
                        nettype == null ? "" : nettype,
                        dialogup == null ? "" : dialogup));
                //protoze instance na serveru muze byt vice , je potreba nejprve zjistit instanci instalovanych dat a potom z nich spočítat

                WebPackages wp = new WebPackages(availablepackages, productCode);
                // Every package described in the supplied document for this product, before
                // checking what is installed.
                ICollection<IInstallInfo> allposiblepackages = wp.GetWebPackagesInfos();

                // Installed instances are keyed by name. Two instances with the same name make
                // Dictionary.Add throw ArgumentException, which is logged and rethrown.
                ProductInstalledInfos pis = new ProductInstalledInfos(productCode, deployxmlpath);
                Dictionary<IInstallInfo, string> notapackagesofmyinstancesdict;
                //prevedu si do dictionary abych se dostal ke vsem potrebnym udajum, ktere zadal uzivatel
                Dictionary<string, IInstalledInfoEx> installDataDictionary = new Dictionary<string, IInstalledInfoEx>();
                foreach (InstalledInfo ii in pis.InstalledInfos)
                {
                    installDataDictionary.Add(ii.Name, ii);
                }
                // Whether server updates may be applied on this machine depends on the network
                // type and update directory, and the answer is passed to the filter.
                bool canIApplyServerUpdate = Computer.CanIApplyServerUpdate(nettype, dialogup);

                // FindAllApplicablePackages narrows the candidates to those usable for the
                // installed instances under serverversion and the strategy. It also fills an out
                // dictionary of packages that belong to other instances.
                ApplicablePackages ap = new ApplicablePackages();
                // predavame upravovany pu cimz je v metode dostaneme
                ICollection<IInstallInfo> usablePackages = ((IApplicablePackages)ap).FindAllApplicablePackages(allposiblepackages,
                                                                                              installDataDictionary,
                                                                                              out
                                                                                                  notapackagesofmyinstancesdict,
                                                                                              serverversion,
                                                                                              canIApplyServerUpdate,
                                                                                              upgradeStrategy
                                                                                            );




                // Numbers the usable packages 0..n-1 in date order. The result is null when none
                // are usable.
                XmlElement updateInfoElement = CreateXmlDocumentWithUpdatePackages(usablePackages);
                sb = new StringBuilder();
                writer = XmlWriter.Create(sb);
                // Overwrites the shared field even with null, so GetDownloadCommand always works
                // from the most recent lookup.
                availablePackagesXml = updateInfoElement;
                if (updateInfoElement != null)
                {
                    updateInfoElement.WriteTo(writer);
                    writer.Close();
                }
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[-{0}|-GetXmlDocumentOfApplicablePackages {2} GetXmlDocumentOfApplicablePackages result{1} ] ]",
                        ssIntf.DisplayName,
                        sb.ToString(),
                        DateTime.Now.ToString("o")));
                return updateInfoElement;
            }
            catch (Exception e)
            {
                Trace.WriteLine(String.Format("Exception: {0}", e.ToString()));
                throw;
            }
        }

        /// <summary>
        /// Same sequence as the strategy overload, but passes the downgrade flag to
        /// FindAllApplicablePackages instead of a strategy name.
        /// </summary>
        public XmlElement GetXmlDocumentOfApplicablePackages(string productCode, string deployxmlpath, XmlDocument availablepackages, string serverversion, string nettype, string dialogup, bool downgrade = false)
        {
            try
            {
                if (productCode == null)
                {
                    throw new ArgumentNullException("nebyl zadan productcode");
                }
                if (availablepackages == null)
                {
                    throw new ArgumentNullException("nebyl zadan xml document s hotfixy");
                }

                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb);
                availablepackages.WriteTo(writer);
                writer.Close();
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|Zacatek {5} +GetXmlDocumentOfApplicablePackages - ziskavani updatu volane parametry productcode:{1}|deployxmlpath:{2}|serverversion:{3}|availablepackages:{4} nettype{6}|dialogup{7}] ]",
                        ssIntf.DisplayName,
                        productCode,
                        deployxmlpath,
                        serverversion,
                        sb.ToString(),
                        DateTime.Now.ToString("o"),
                        nettype == null ? "" : nettype,
                        dialogup == null ? "" : dialogup));
                //protoze instance na serveru muze byt vice , je potreba nejprve zjistit instanci instalovanych dat a potom z nich spočítat

                WebPackages wp = new WebPackages(availablepackages, productCode);
                ICollection<IInstallInfo> allposiblepackages = wp.GetWebPackagesInfos();

                ProductInstalledInfos pis = new ProductInstalledInfos(productCode, deployxmlpath);
                Dictionary<IInstallInfo, string> notapackagesofmyinstancesdict;
                //prevedu si do dictionary abych se dostal ke vsem potrebnym udajum, ktere zadal uzivatel
                Dictionary<string, IInstalledInfoEx> installDataDictionary = new Dictionary<string, IInstalledInfoEx>();
                foreach (InstalledInfo ii in pis.InstalledInfos)
                {
                    installDataDictionary.Add(ii.Name, ii);
                }
                // The server-update permission depends on nettype and dialogup, as in the other
                // overload.
                bool canIApplyServerUpdate = Computer.CanIApplyServerUpdate(nettype, dialogup);
                ApplicablePackages ap = new ApplicablePackages();

                // predavame upravovany pu cimz je v metode dostaneme
                ICollection<IInstallInfo> usablePackages = ((IApplicablePackages)ap).FindAllApplicablePackages(allposiblepackages,
                                                                                                               installDataDictionary,
                                                                                                               out notapackagesofmyinstancesdict,
                                                                                                               serverversion,
                                                                                                               canIApplyServerUpdate,
                                                                                                               downgrade
                                                                                                            );
                // Null when nothing is usable. The shared field below is set to that null as well.
                XmlElement updateInfoElement = CreateXmlDocumentWithUpdatePackages(usablePackages);
                sb = new StringBuilder();
                writer = XmlWriter.Create(sb);
                availablePackagesXml = updateInfoElement;
                if (updateInfoElement != null)
                {
                    updateInfoElement.WriteTo(writer);
                    writer.Close();
                }
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[-{0}|-GetXmlDocumentOfApplicablePackages {2} GetXmlDocumentOfApplicablePackages result{1} ] ]",
                        ssIntf.DisplayName,
                        sb.ToString(),
                        DateTime.Now.ToString("o")));
                return updateInfoElement;
            }
            catch (Exception e)
            {
                Trace.WriteLine(String.Format("Exception: {0}", e.ToString()));
                throw;
            }
        }

        public XmlElement GetXmlDocumentOfApplicablePackages(string productCode,
            string userid,
            string password,
            string deployxmlpath,
            string dialogupPath,
            string serverVersion,
            string url,
            string nettype, bool downgrade = false)
        {
            // Stays null if validation throws, although the exception is rethrown and this value
            // is then never returned.
            XmlElement result = null;
            try
            {
                // Product code, user id, password and url must all be non-empty. Each one throws
                // ArgumentNullException with its own message before any request is made.
                if (string.IsNullOrEmpty(productCode))
                {
                    throw new ArgumentNullException("Byl spatne zadan productcode");
                }
                if (string.IsNullOrEmpty(userid))
                {
                    throw new ArgumentNullException("nebyl zadan username");
                }
                if (string.IsNullOrEmpty(password))
                {
                    throw new ArgumentNullException("Nebylo zadano heslo.");
                }
                if (string.IsNullOrEmpty(url))
                {
                    throw new ArgumentNullException("nebyla zadana url adresa.");
                }

                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[{0}|Zacatek {6} +GetXmlDocumentOfApplicablePackages - ziskavani updatu volane parametry productcode:{1}|deployxmlpath:{2}|serverversion:{3}|dialogup:{4}|url:{5}| nettype{7} ] ]",
                        ssIntf.DisplayName,
                        productCode,
                        deployxmlpath,
                        serverVersion,
                        dialogupPath,
                        url,
                        DateTime.Now.ToString("o"),
                        nettype == null ? "" : nettype));

                // The response bytes must form a complete XML document, or Load throws
                // XmlException.
                byte[] resp = WebPackages.rawWebRequest(url, userid, password);
                XmlDocument availablepackages = new XmlDocument();
                // The wrapper element belongs to the downloaded document, so the server and client
                // parts can be imported into the same owner document below.
                result = availablepackages.CreateElement("updateProductInfo");
                using (MemoryStream str = new MemoryStream(resp))
                {
                    availablepackages.Load(str);
                }

                ApplicablePackages ap = new ApplicablePackages();

                // Reuses the document overload for client packages. That call also sets
                // availablePackagesXml, which is replaced again at the end of this method.
                var hotfixpackages = GetXmlDocumentOfApplicablePackages(productCode, deployxmlpath, availablepackages, serverVersion, nettype, dialogupPath, downgrade); //vstup je dokument s hotfixinfama
                // Server parts are read from the same downloaded document by ServerUpdates.
                ServerUpdates.ServerUpdates ServerPartUpdates = new ServerUpdates.ServerUpdates(availablepackages); //metoda postara o vyfiltrovani serverovych casti, ktere jdou cist z web souboru ruzne ale princip zustava stejny
                XmlElement serverUpdateInfoEl = ServerPartUpdates.GetServerUpdates();

                // Returns null only when neither server parts nor client packages were found. If
                // either exists, the wrapper is kept.
                if (serverUpdateInfoEl == null && hotfixpackages == null)
                    result = null;

                // Server parts are appended before the client updateInfo. viewUpdatesInfo and
                // InstallUpdates read them from ServerPartUpdates/updateInfo and updateInfo under
                // this wrapper.
                if (serverUpdateInfoEl != null)
                {
                    result.AppendChild(availablepackages.ImportNode(serverUpdateInfoEl, true));
                }
                if (hotfixpackages != null)
                {
                    result.AppendChild(availablepackages.ImportNode(hotfixpackages, true));
                }
                StringBuilder sb = new StringBuilder();
                XmlWriter writer = XmlWriter.Create(sb);
                if (result != null)
                {
                    result.WriteTo(writer);
                    writer.Close();
                }
                Trace.WriteLineIf(ssIntf.Enabled,
                    string.Format("[-{0}|-GetXmlDocumentOfApplicablePackages {2} GetXmlDocumentOfApplicablePackages result{1} ] ]",
                        ssIntf.DisplayName,
                        sb.ToString(),
                        DateTime.Now.ToString("o")));

                // The shared field ends up holding the whole wrapper, so GetDownloadCommand's
                // //hotfixInfo search can find server and client packages alike.
                availablePackagesXml = result;
            }
            catch (Exception e)
            {
                Trace.WriteLine(String.Format("Exception: {0}", e.ToString()));
                throw;
            }
            return result;
        }

        /// <summary>
        /// Asks the server for its downloaded server packages and installs them there, showing
        /// the install progress screen while the server installs them one by one.
        /// </summary>
        public void GetServerUpdatesRemotely(string serial, string servername, string serverport)
        {
            // Server name and port give the address whose GetServerUpdatesUrl receives the
            // request.
            RemoteServerUrl remoteServerUrl = new RemoteServerUrl(servername, serverport);
            XmlDocument request = new XmlDocument();
            // The request is a single serverUpdates element carrying the serial as an attribute.
            XmlElement requestEl = request.CreateElement("serverUpdates");
            requestEl.SetAttribute("serial", serial);
            request.AppendChild(requestEl);

            // A null reply is treated the same as a reply with no updateInfo children.
            XmlElement serverPartUpdates = RemoteServerUrl.invokeWebMethod(requestEl, remoteServerUrl.GetServerUpdatesUrl);
            XmlNodeList updates = serverPartUpdates == null ? null : serverPartUpdates.SelectNodes("updateInfo");
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|GetServerUpdatesRemotely|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), updates == null ? 0 : updates.Count));
            // No window opens when there is nothing to install. Otherwise the modal progress form
            // receives every updateInfo node together with the server address, and it is disposed
            // when it closes.
            if (updates != null && updates.Count > 0)
            {
                using (var progress = new progressbarServerupdates.Form1(updates, remoteServerUrl))
                {
                    progress.ShowDialog();
                }
            }
        }

        /// <summary>
        /// provadi instalaci aktualizaci vyzadovanou xml strukturou - typicky vytvorenou metodami 
        /// GetXmlDocumentOfApplicablepackages
        /// </summary>
        public void InstallUpdates(XmlElement updateInfo)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("InstallUpdates updateInfo {0}", updateInfo.OuterXml));
            // Two input layouts are handled. The web wrapper has an updateInfo child, so client
            // paths get the "updateInfo/" prefix, while the flat layout built by
            // GetUpdatesFromApplicationServer holds hotfixInfo children directly.
            XmlNode serverProd = updateInfo.SelectSingleNode("updateInfo");
            string prefix = "";
            if (serverProd != null)
            {
                prefix = "updateInfo/";
            }
            StringBuilder updatesBuilder = new StringBuilder();
            string neededRights = "rsUser";
            string productCode = null;
            // The product code comes from the first client hotfixInfo. With no client package, as
            // in a server-parts-only wrapper, the server product constant is used.
            var node = updateInfo.SelectSingleNode(String.Format("{0}hotfixInfo", prefix));
            if (node != null)
                productCode = ((XmlElement)node).GetAttribute("productCode");
            else
                productCode = constants.Constants.CGMSERVER_PRODUCTCODE;

            var runSetupViaService = false;
            // A MEDNETSTANDALONE attribute anywhere in the document forces the client product code
            // and later selects the standalone install path.
            var nodecheck = updateInfo.SelectSingleNode("//@MEDNETSTANDALONE");
            if (nodecheck != null)
                productCode = constants.Constants.CGMCLIENT_PRODUCTCODE;

            // Only these four product codes, compared in upper case, are checked for the service
            // route. Every other product always runs the installer directly.
            if (
       productCode.ToUpper() == constants.Constants.PCDOKTOR_PRODUCTCODE
    || productCode.ToUpper() == constants.Constants.NIS_PRODUCTCODE
    || productCode.ToUpper() == constants.Constants.MEDICAL_PRODUCTCODE
    || productCode.ToUpper() == constants.Constants.CGMCLIENT_PRODUCTCODE
)
            {
                // Both version parts must pass. For example, 6.1 qualifies and 6.0 does not.
                if (Environment.OSVersion.Version.Major > 5 && Environment.OSVersion.Version.Minor > 0)
                {
                    installServiceHelper.Init(productCode);
                    // Init must run before DoesValvivexMaintenanceExist. If the maintenance
                    // service is not found, the direct installer route is used.
                    runSetupViaService = installServiceHelper.DoesValvivexMaintenanceExist(); // standardni navazani na sluzbu tez muze selhat
                    if (runSetupViaService)
                    {
                        // These product codes are compared without upper-casing and turn the
                        // service route back off.
                        if (productCode == constants.Constants.AMCLIENT_PRODUCTCODE || productCode == constants.Constants.AMICUS_PRODUCTCODE || productCode == constants.Constants.EBOOKING_PRODUCTCODE || productCode == constants.Constants.DENTIST_PRODUCTCODE || productCode == constants.Constants.CGMSERVER_PRODUCTCODE || productCode == constants.Constants.ECOMMUNICATIONSERVER_PRODUCTCODE) // kvuli migraci databaze 
                            runSetupViaService = false;
                    }
                }
            }
            bool isInstalledKB2918614 = false;
            // The update check is skipped when the service will install, because it only affects
            // which exe is launched directly.
            if (!runSetupViaService)
                isInstalledKB2918614 = windowsUpdateHelper.IsInstalled(KBNAME);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("{2}[{0}|InstallUpdates  runSetupViaService{1} ]", ssIntf.DisplayName, runSetupViaService.ToString(), DateTime.Now.ToString("o")));
            XmlElement updateInfoElement = null;
            // Run attributes are read from the element that holds the client hotfixInfo nodes: the
            // wrapper's updateInfo child, or the flat element itself.
            if (serverProd == null)
                updateInfoElement = updateInfo;
            else
                updateInfoElement = (XmlElement)updateInfo.SelectSingleNode(string.Format("updateInfo"));

            string restartApplication = updateInfoElement.GetAttribute("restartApplication");
            string uilevel = updateInfoElement.GetAttribute("uilevel");
            string msiParameters = updateInfoElement.GetAttribute("msiParameters");
            string logFileName = updateInfoElement.GetAttribute("logFileName");
            string waitProcessId = updateInfoElement.GetAttribute("waitProcessId");
            string reportFile = updateInfoElement.GetAttribute("reportFile");
            string killgoblin = updateInfoElement.GetAttribute("KillGoblin");

            Trace.WriteLineIf(ssIntf.Enabled, String.Format("killgoblin value {0}", killgoblin));

            // Any non-empty KillGoblin value ends the running Dialog.Goblin processes before
            // installation starts.
            if (!string.IsNullOrEmpty(killgoblin))
            {
                killGoblin();
            }

            string args = null;
            string exe = null;

            // get install binary
            string setupDirectoryPath = String.Empty;
            // The MSI component path of the setup component for this product locates update.exe,
            // setup.exe and publish.exe. The lookup throws if the component is not installed.
            setupDirectoryPath = GetSetupComponentDirectory(productCode, constants.Constants.SETUP_COMPONENT_GUID);
            // When this dll is absent, the helpers copy the chosen exe into the temp directory
            // under a *.dialogmis.exe name and run the copy instead.
            String setupdllPath = Path.Combine(setupDirectoryPath, "setup.0001.dll");
            String publishdllPath = setupDirectoryPath; // adresar s publish.0001.dll
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|setupdllPath:{1}] ]", ssIntf.DisplayName, setupdllPath));
            string tempDirPath = Path.GetTempPath();


            Trace.WriteLine(string.Format("{0} updateinfoel {1} ", DateTime.Now.ToString("o"), updateInfo.OuterXml));
            // The standalone path replaces both the server and the client paths. The
            // ServerPartUpdates check below is then not made.
            if (nodecheck != null)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0}|instaluji se medical net standalone casti.|{1} ", DateTime.Now.ToString("o"), updateInfo.OuterXml));

                installMedicalNetStandAloneParts(updateInfo, ref neededRights, ref productCode, restartApplication, uilevel, msiParameters, logFileName, ref args, ref exe, setupDirectoryPath, setupdllPath, tempDirPath, isInstalledKB2918614, runSetupViaService);

            }
            else
            {
                // Server parts install first and take neededRights, productCode, args and exe by
                // reference. A server package that needs more than rsUser rights therefore also
                // makes the client step below use setup.exe.
                if (updateInfo.SelectNodes(string.Format("ServerPartUpdates/updateInfo")).Count > 0)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("instaluji se serverove casti.", DateTime.Now.ToString("o"), updateInfo.OuterXml));
                    installserverparts(updateInfo, ref neededRights, ref productCode, restartApplication, uilevel, msiParameters, logFileName, ref args, ref exe, setupDirectoryPath, setupdllPath, tempDirPath, isInstalledKB2918614, runSetupViaService);
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format(" konec instalovani serverovych casti.", DateTime.Now.ToString("o")));
                }
                // The client step runs when hotfixInfo nodes exist under the same prefix used to
                // read the product code.
                if (updateInfo.SelectNodes(string.Format("{0}hotfixInfo", prefix)).Count > 0)
                {
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0} instaluji se klientske casti.", DateTime.Now.ToString("o")));
                    installClientparts(updateInfo, prefix, updatesBuilder, ref neededRights, ref productCode, restartApplication, uilevel, msiParameters, logFileName, waitProcessId, reportFile, ref args, ref exe, setupDirectoryPath, setupdllPath, publishdllPath, tempDirPath, isInstalledKB2918614, runSetupViaService);
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("{0} installClientparts updateinfo.", DateTime.Now.ToString("o"), updateInfo.OuterXml));
                }
            }

            // Removes the temp installer copies made when setup.0001.dll was missing. A delete
            // that fails, for example while a copy is still running, is only traced.
            if (!File.Exists(setupdllPath))
            {
                try
                {
                    File.Delete(Path.Combine(tempDirPath, "setup.dialogmis.exe"));
                }
                catch (Exception dfe)
                {
                    Trace.WriteLine(dfe.ToString());
                }

                try
                {
                    File.Delete(Path.Combine(tempDirPath, "update.dialogmis.exe"));
                }
                catch (Exception dfe)
                {
                    Trace.WriteLine(dfe.ToString());
                }
            }
        }

        private static void killGoblin()
        {
            try
            {
                // Ends every process with this name. A failure, such as denied access, stops the
                // remaining kills and is only traced.
                Process[] processes = Process.GetProcessesByName("Dialog.Goblin");
                foreach (Process p in processes)
                {
                    p.Kill();

                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        // upravi hodnotu pro vlozeni mezi uvozovky na prikazove radce (uvozovky a zpetna lomitka pred nimi)
        private static string escapeArgument(string value)
        {
            // Null and empty strings are returned unchanged and produce an empty quoted argument.
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder escaped = new StringBuilder();
            // Backslashes are counted rather than copied, because how many must be written depends
            // on the character that follows them.
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Backslashes before a quote are doubled and one more escapes the quote. For
                    // example, a\"b becomes a\\\"b, which a standard argument parser reads back as
                    // a\"b.
                    escaped.Append('\\', backslashes * 2 + 1);
                    escaped.Append('"');
                }
                else
                {
                    // Backslashes that are not followed by a quote are written unchanged.
                    escaped.Append('\\', backslashes);
                    escaped.Append(c);
                }
                backslashes = 0;
            }
            // Trailing backslashes are doubled so that they do not escape the closing quote the
            // caller adds. For example, C:\dir\ becomes C:\dir\\.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

        private string getAplicationTemp(string productCode, bool serverComponent)
        {
            string myTemp = null;
            try
            {
                // For the client, "Temporary" (or "TMP" for AMICUS) is resolved against the
                // current working directory. For a server component, the temp folder under the
                // server root is used.
                if (!serverComponent)
                {
                    string tmp = Path.GetFullPath("Temporary");
                    if (productCode == constants.Constants.AMICUS_PRODUCTCODE)
                    {
                        tmp = Path.GetFullPath("TMP");
                    }
                    if (productCode == constants.Constants.DENTIST_PRODUCTCODE)
                    {
                        // DENTIST uses the system temp path with its trailing backslash removed.
                        tmp = Path.GetTempPath().TrimEnd('\\');
                    }
                    myTemp = tmp;
                }
                else
                    myTemp = Path.Combine(ServerUpdates.ServerUpdates.getServerRootDirPath(), "temp");

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // Any error falls back to the system temp path, so a usable directory is always
                // returned.
                myTemp = Path.GetTempPath();
            }
            Trace.WriteLineIf(ssIntf.Enabled, String.Format("[{0}|{1} getAplicationTemp  result{2}", ssIntf.DisplayName, DateTime.Now.ToString("o"), myTemp));
            return myTemp;
        }

        /// <summary>
        /// instaluje klientske casti aktualizacniho balicku
        /// </summary>
        private void installClientparts(XmlElement updateInfo, string prefix, StringBuilder updatesBuilder, ref string neededRights, ref string productCode, string restartApplication, string uilevel, string msiParameters, string logFileName, string waitProcessId, string reportFile, ref string args, ref string exe, string setupDirectoryPath, string setupdllPath, string publishdllPath, string tempDirPath, bool isInstalledKB2918614, bool runSetupViaService)
        {
            // The application temp path goes to the installer as "-t". The tempDirPath parameter
            // is only the place where exe copies are made.
            string myTemp = getAplicationTemp(productCode, false);

            // Makes sure the copy target exists before any File.Copy into it.
            if (!Directory.Exists(tempDirPath))
            {
                Directory.CreateDirectory(tempDirPath);
            }

            // Fetches packages by order value 0..n-1, so the locations follow the sorted sequence
            // rather than document order. The node count is evaluated again on every pass.
            for (int i = 0; i != updateInfo.SelectNodes(String.Format("{0}hotfixInfo", prefix)).Count; i++)
            {
                // Every order value from 0 to the count minus one must be present. A gap leaves
                // hotfixInfo null, and the next GetAttribute call throws.
                XmlElement hotfixInfo = (XmlElement)updateInfo.SelectSingleNode(string.Format("{1}hotfixInfo[@order=\"{0}\"]", i.ToString(), prefix));

                if (updatesBuilder.Length > 0)
                {
                    updatesBuilder.Append('|');
                }
                if (productCode == null)
                    productCode = hotfixInfo.GetAttribute("productCode");

                string location = hotfixInfo.GetAttribute("location");
                updatesBuilder.Append(location);
                // Any package that needs more than rsUser rights sets neededRights, and the last
                // such value seen is kept.
                if (hotfixInfo.GetAttribute("neededRights") != "rsUser")
                {
                    neededRights = hotfixInfo.GetAttribute("neededRights");
                }
            }
            args = "";

            // The direct route is taken when the service is not used, when a central update
            // directory is set, or for AMCLIENT and AMICUS. Otherwise the service route below is
            // taken.
            if (!runSetupViaService || updateInfo.SelectSingleNode(string.Format("//@centralUpdateDirectory", prefix)) != null || productCode == constants.Constants.AMCLIENT_PRODUCTCODE || productCode == constants.Constants.AMICUS_PRODUCTCODE)
            {
                // The temp path is needed for the exe copies, so an empty value stops here before
                // anything is launched.
                if (string.IsNullOrEmpty(tempDirPath))
                    throw new ArgumentNullException("temp adresar je null nebo prazdny string");

                // update.exe is chosen only when every package is rsUser and the update named by
                // KBNAME is not reported installed. Otherwise setup.exe is chosen.
                if (neededRights == "rsUser" && !isInstalledKB2918614)
                {
                    exe = Path.Combine(setupDirectoryPath, "update.exe");
                    if (!File.Exists(setupdllPath))
                    {
                        string newUpdatePath = Path.Combine(tempDirPath, "update.dialogmis.exe");
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newUpdatePath, DateTime.Now.ToString("o")));
                        File.Copy(exe, newUpdatePath, true);
                        exe = newUpdatePath;
                    }
                }
                else
                {
                    exe = Path.Combine(setupDirectoryPath, "setup.exe");
                    if (!File.Exists(setupdllPath))
                    {
                        string newSetupPath = Path.Combine(tempDirPath, "setup.dialogmis.exe");
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newSetupPath, DateTime.Now.ToString("o")));
                        File.Copy(exe, newSetupPath, true);
                        exe = newSetupPath;
                    }
                }

                // -d passes the id of the process the installer should wait for, as stored by the
                // Get* methods.
                if (!string.IsNullOrEmpty(waitProcessId))
                {
                    args = string.Format(" -d {0}", waitProcessId);
                }

                // In central mode publish.exe runs instead. It gets the product code (-c), the
                // name of the chosen update or setup exe (-e), the locations (-l), the temp
                // directory (-t) and an optional restart target (-j).
                if (updateInfo.SelectSingleNode(string.Format("//@centralUpdateDirectory", prefix)) != null)
                {
                    String setupexe = Path.GetFileName(exe);
                    exe = Path.Combine(setupDirectoryPath, "publish.exe");
                    // The publish copy depends on publish.0001.dll in the setup directory, not on
                    // setup.0001.dll.
                    if (!File.Exists(Path.Combine(publishdllPath, "publish.0001.dll")))
                    {
                        string newPublishPath = Path.Combine(tempDirPath, "publish.dialogmis.exe");
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani souboru zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newPublishPath, DateTime.Now.ToString("o")));
                        File.Copy(exe, newPublishPath, true);
                        exe = newPublishPath;
                    }
                    // pokud je v config.xml tag <centralUpdateDirectory> pak soubory bereme z umisteni u klienta nez z umisteni na serveru

                    args = args + string.Format(" -t \"{4}\" -c {0} -e {1} -l \"{3}\"",
                        productCode,
                        setupexe,
                        restartApplication,
                        escapeArgument(updatesBuilder.ToString()),
                        escapeArgument(myTemp));
                    if (!string.IsNullOrWhiteSpace(restartApplication))
                    {
                        args = args + string.Format(" -j \"{0}\"", escapeArgument(restartApplication));
                    }
                }
                else
                {
                    // In local mode, -l carries the log file, not the locations as it does in
                    // central mode, and -z carries the report file.
                    if (!string.IsNullOrEmpty(reportFile))
                    {
                        args = args + string.Format(" -z \"{0}\"", escapeArgument(reportFile));
                    }
                    if (!string.IsNullOrEmpty(logFileName))
                    {
                        args = args + string.Format(" -l \"{0}\"",
                            escapeArgument(logFileName));
                    }

                    // Only indexes 0, 4 and 5 are used: -g gets uilevel, -y the '|'-joined
                    // locations and -t the temp directory. The other format arguments are ignored.
                    args = args + string.Format(" -t \"{5}\" -g {0} -y \"{4}\"",
                        uilevel,
                        restartApplication,
                        msiParameters,
                        logFileName,
                        escapeArgument(updatesBuilder.ToString()),
                        escapeArgument(myTemp));

                    // MSI parameters and the restart target are added only when not blank, each
                    // quoted and escaped.
                    if (!string.IsNullOrWhiteSpace(msiParameters))
                    {
                        args = args + string.Format(" -p \"{0}\"",
                            escapeArgument(msiParameters));
                    }
                    if (!string.IsNullOrWhiteSpace(restartApplication))
                    {
                        args = args + string.Format(" -j \"{0}\"", escapeArgument(restartApplication));
                    }
                }

                Trace.WriteLine(string.Format("[{0}|{3} InstallUpdates  execommand:{1}|args:{2}] ]", ssIntf.DisplayName, exe, args, DateTime.Now.ToString("o")));
                // The installer starts without waiting. The returned process id is stored on the
                // caller's updateInfo element as pidstring.
                if (updateInfo.SelectNodes(string.Format("{0}hotfixInfo", prefix)).Count > 0)
                {
                    String pid = Toolkit.ShellExecCMDWithoutWaitForExit(exe, args);
                    updateInfo.SetAttribute("pidstring", pid);
                }
            }
            else
            {
                // Pokud se instalace pousti ze serveru, tak jsou data pripravena v instalacnim adresari
                string logfileinst = Path.GetFullPath(string.Format("install\\hotfix{0}.log", DateTime.Now.ToString("yyyyMMdd")));
                // Service installs log to install\hotfixYYYYMMDD.log and report to
                // install\hotfixYYYYMMDD.report, resolved against the current working directory,
                // one pair per day.
                string reportfileinst = Path.GetFullPath(string.Format("install\\hotfix{0}.report", DateTime.Now.ToString("yyyyMMdd")));
                // PCDOKTOR and NIS use InstallViaService, while CGMCLIENT and MEDICAL use the
                // named-pipe variant. For any other product code nothing is launched on this
                // route.
                if (productCode == constants.Constants.PCDOKTOR_PRODUCTCODE || productCode == constants.Constants.NIS_PRODUCTCODE)
                {
                    String pid = installServiceHelper.InstallViaService(updatesBuilder, msiParameters, logfileinst, reportfileinst, waitProcessId, myTemp, restartApplication, false);
                    updateInfo.SetAttribute("pidstring", pid);
                }
                else
                {
                    if (productCode == constants.Constants.CGMCLIENT_PRODUCTCODE || productCode == constants.Constants.MEDICAL_PRODUCTCODE)
                    {
                        String pid = installServiceHelper.InstallViaServiceUsingNamePipe(updatesBuilder, msiParameters, waitProcessId, myTemp, restartApplication, false);
                        updateInfo.SetAttribute("pidstring", pid);
                    }
                }
            }
        }


        private void installMedicalNetStandAloneParts(XmlElement updateInfo, ref string neededRights, ref string productCode, string restartApplication, string uilevel, string msiParameters, string logFileName, ref string args, ref string exe, string setupDirectoryPath, string setupdllPath, string tempDirPath, bool isInstalledKB2918614, bool runSetupViaService)
        {

            // Standalone installs use the server-component temp directory.
            string myTemp = getAplicationTemp(productCode, true);
            StringBuilder updatesBuilder = new StringBuilder();
            // Collects hotfixInfo nodes from anywhere in the document, in document order, not by
            // their order attribute.
            foreach (XmlElement hotfixInfo in updateInfo.SelectNodes("//hotfixInfo"))
            {
                if (updatesBuilder.Length > 0)
                {
                    updatesBuilder.Append('|');
                }
                if (productCode == null)
                    productCode = hotfixInfo.GetAttribute("productCode");

                updatesBuilder.Append(hotfixInfo.GetAttribute("location"));
            }

            // Standalone parts always use setup.exe, whatever neededRights the packages carry.
            exe = Path.Combine(setupDirectoryPath, "setup.exe");
            if (!File.Exists(setupdllPath))
            {
                string newSetupPath = Path.Combine(tempDirPath, "setup.dialogmis.exe");
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newSetupPath, DateTime.Now.ToString("o")));
                File.Copy(exe, newSetupPath, true);
                exe = newSetupPath;
            }

            args = "";



            // Through the service, the client and MEDICAL products install via the named pipe with
            // no process to wait for. The pid is stored and the method returns before the command
            // line is built.
            if (runSetupViaService)
            {
                if (productCode == constants.Constants.CGMCLIENT_PRODUCTCODE || productCode == constants.Constants.MEDICAL_PRODUCTCODE)
                {
                    String pid = installServiceHelper.InstallViaServiceUsingNamePipe(updatesBuilder, msiParameters, null, myTemp, restartApplication, false);
                    updateInfo.SetAttribute("pidstring", pid);
                    return;

                }
            }


            // Only index 4 is used: uilevel is fixed at 1 and -y gets the locations. The temp
            // directory and log file are not placed on this command line.
            args = args + string.Format(" -g 1 -y \"{4}\"",
                uilevel,
                restartApplication,
                msiParameters,
                logFileName,
                escapeArgument(updatesBuilder.ToString()),
                myTemp);

            if (!string.IsNullOrWhiteSpace(msiParameters))
            {
                args = args + string.Format(" -p \"{0}\"",
                    escapeArgument(msiParameters));
            }


            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} InstallUpdates  execommand:{1}|args:{2}] ]", ssIntf.DisplayName, exe, args, DateTime.Now.ToString("o")));
            // Runs setup with the built arguments, passing true as the third argument.
            Toolkit.ShellExecuteCmd(exe, args, true);
        }



        /// <summary>
        /// instaluje serverove casti aktualizacniho balicku - narozdil od ApplicationServeru se nepousti instalace z setupu ale z update.dialogmis.exe 
        /// </summary>
        private void installserverparts(XmlElement updateInfo, ref string neededRights, ref string productCode, string restartApplication, string uilevel, string msiParameters, string logFileName, ref string args, ref string exe, string setupDirectoryPath, string setupdllPath, string tempDirPath, bool isInstalledKB2918614, bool runSetupViaService)
        {
            // Server parts use the temp directory under the server root.
            string myTemp = getAplicationTemp(productCode, true);

            StringBuilder updatesBuilder = new StringBuilder();
            // Only packages under ServerPartUpdates/updateInfo are installed here, in document
            // order.
            foreach (XmlElement hotfixInfo in updateInfo.SelectNodes("ServerPartUpdates/updateInfo/hotfixInfo"))
            {
                if (updatesBuilder.Length > 0)
                {
                    updatesBuilder.Append('|');
                }
                if (productCode == null)
                    productCode = hotfixInfo.GetAttribute("productCode");

                updatesBuilder.Append(hotfixInfo.GetAttribute("location"));
                if (hotfixInfo.GetAttribute("neededRights") != "rsUser")
                {
                    neededRights = hotfixInfo.GetAttribute("neededRights");
                }
            }

            // Same exe choice as for client parts. update.exe requires all rsUser rights and the
            // update named by KBNAME not being installed.
            if (neededRights == "rsUser" && !isInstalledKB2918614)
            {
                exe = Path.Combine(setupDirectoryPath, "update.exe");
                if (!File.Exists(setupdllPath))
                {
                    string newUpdatePath = Path.Combine(tempDirPath, "update.dialogmis.exe");
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newUpdatePath, DateTime.Now.ToString("o")));
                    File.Copy(exe, newUpdatePath, true);
                    exe = newUpdatePath;
                }
            }
            else
            {
                exe = Path.Combine(setupDirectoryPath, "setup.exe");
                if (!File.Exists(setupdllPath))
                {
                    string newSetupPath = Path.Combine(tempDirPath, "setup.dialogmis.exe");
                    Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} kopirovani zdroj:{1}|cil:{2}] ]", ssIntf.DisplayName, exe, newSetupPath, DateTime.Now.ToString("o")));
                    File.Copy(exe, newSetupPath, true);
                    exe = newSetupPath;
                }
            }

            args = "";

            // The named-pipe service install returns a pid, but it is not stored on the element
            // here, unlike the client and standalone paths.
            if (runSetupViaService)
            {
                if (productCode == constants.Constants.CGMCLIENT_PRODUCTCODE || productCode == constants.Constants.MEDICAL_PRODUCTCODE)
                {
                    String pid = installServiceHelper.InstallViaServiceUsingNamePipe(updatesBuilder, msiParameters, null, myTemp, restartApplication, false);
                    return;

                }
            }


            // Only index 4 is used: -g 1 and -y with the '|'-joined locations.
            args = args + string.Format(" -g 1 -y \"{4}\"",
                uilevel,
                restartApplication,
                msiParameters,
                logFileName,
                escapeArgument(updatesBuilder.ToString()),
                myTemp);

            if (!string.IsNullOrWhiteSpace(msiParameters))
            {
                args = args + string.Format(" -p \"{0}\"",
                    escapeArgument(msiParameters));
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}|{3} InstallServerUpdates  execommand:{1}|args:{2}] ]", ssIntf.DisplayName, exe, args, DateTime.Now.ToString("o")));
            // Runs the chosen exe with the server-part arguments, passing true as the third
            // argument.
            Toolkit.ShellExecuteCmd(exe, args, true);
        }

        /// <summary>
        /// Builds the package summary and optionally confirms and installs. Returns true only when
        /// client packages are present and the run was accepted; a list made only of server parts
        /// returns false.
        /// </summary>
        public bool viewUpdatesInfo(XmlElement updateInfoElement, bool viewInfoEmtpyMessage, bool viewInfoMessage, bool doInstallUpdates = true)
        {
            StringBuilder sb = new StringBuilder();
            // Stays true unless direct hotfixInfo children or a client updateInfo child are found.
            bool onlyserverupdate = true;
            XmlWriter writer = XmlWriter.Create(sb);

            if (updateInfoElement != null)
            {
                updateInfoElement.WriteTo(writer);
                writer.Close();
            }
            Trace.WriteLineIf(ssIntf.Enabled,
                string.Format("[{0}|+viewUpdatesInfo  viewInfoEmtpyMessage: {1}| viewInfoMessage {2}|updateInfoElement {3} ]", ssIntf.DisplayName, viewInfoEmtpyMessage.ToString(), viewInfoMessage.ToString(), sb.ToString()));

            bool updateinfoOk = false;
            StringBuilder infoBuilder = new StringBuilder();
            if (updateInfoElement != null)
            {
                // Server parts appear under a heading of their own, using the server-side text for
                // full installations.
                XmlNodeList serverPartUpdates = updateInfoElement.SelectNodes("ServerPartUpdates/updateInfo");
                if (serverPartUpdates.Count > 0)
                {
                    infoBuilder.Append("Serverové aktualizační balíčky:");
                    foreach (XmlNode node in serverPartUpdates)
                    {
                        getPackageViewInfo((XmlElement)node, infoBuilder, true);
                    }
                }

                XmlNode serverProductHFX = updateInfoElement.SelectSingleNode("updateInfo");
                // Flat layout: direct hotfixInfo children are listed with the server-side text and
                // no heading.
                if (updateInfoElement.SelectSingleNode("hotfixInfo") != null)
                {
                    onlyserverupdate = false;
                    getPackageViewInfo(updateInfoElement, infoBuilder, true);
                }

                // Wrapper layout: client packages get their own heading, separated by two blank
                // lines when server parts were listed above.
                if (serverProductHFX != null)
                {
                    onlyserverupdate = false;
                    if (serverPartUpdates.Count > 0)
                    {
                        infoBuilder.AppendLine("");
                        infoBuilder.AppendLine("");
                    }
                    infoBuilder.Append("Klientské aktualizační balíčky:");
                    getPackageViewInfo((XmlElement)serverProductHFX, infoBuilder, false);
                }
            }

            // With no hotfixInfo anywhere, nothing is installed and false is returned. The message
            // appears only when viewInfoEmtpyMessage is set.
            if (updateInfoElement == null || updateInfoElement.SelectNodes("//hotfixInfo").Count == 0)
            {
                const string MESSAGE = "Nejsou k dispozici aktualizační balíčky.";
                if (viewInfoEmtpyMessage)
                {
                    MessageBox.Show(MESSAGE, "Informace o aktualizaci.", MessageBoxButtons.OK);
                }
            }
            else
            {
                string infoType = "APLIKACE AKTUALIZACÍ";
                // A centralUpdateDirectory attribute anywhere in the element changes only the
                // heading of the dialog.
                if (updateInfoElement.SelectSingleNode("//@centralUpdateDirectory") != null)
                {
                    infoType = "CENTRÁLNÍ APLIKACE AKTUALIZACÍ";
                }

                string message = string.Format("{1} \r\n \r\n Budou aplikovány balíčky: \r\n\r\n{0} \r\n \r\n Chcete tyto balíčky aplikovat?", infoBuilder.ToString(), infoType);
                DialogResult result = DialogResult.No;
                // Without a prompt, result stays No, but the check below still proceeds, because
                // the install is then taken as accepted.
                if (viewInfoMessage)
                {
                    result = MessageBox.Show(message, "Informace o aktualizaci.", MessageBoxButtons.YesNo);
                }
                if (result == DialogResult.Yes || !viewInfoMessage)
                {
                    // When doInstallUpdates is false, the element is left as it is and only the
                    // return value reports the outcome.
                    if (doInstallUpdates)
                    {
                        InstallUpdates(updateInfoElement);
                    }
                    updateinfoOk = true;

                    // Server-only runs report false even after installing, because no client
                    // package was applied.
                    if (onlyserverupdate == true)
                    {
                        updateinfoOk = false;
                    }
                }
            }
            return updateinfoOk;
        }
    }
}
