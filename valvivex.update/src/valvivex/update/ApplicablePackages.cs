using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using conftool;
namespace valvivex.update
{
    //vrací balíčk
    public class ApplicablePackages : IApplicablePackages
    {
        /// <summary>
        /// Tracing switch named after the lower-cased class name; its default value "0" leaves the
        /// entry and exit traces off unless configuration enables it. The listings of chosen and
        /// rejected packages use Trace.WriteLine directly and are written regardless of the switch.
        /// </summary>
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ApplicablePackages).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(ApplicablePackages).ToString(), "0");

        #region IApplicablePackages Members
        /// <summary>
        /// Value in the same 14-digit yyyyMMddHHmmss form as every LastSaveDateString; the strategy
        /// overload of FindAllApplicablePackages writes it into the empty-string installed entry,
        /// so the hotfix search and change filtering compare against this value instead of the real
        /// installed full installation.
        /// </summary>
        public static readonly string DEFAULT_LASTSAVEDATE_STRING_FULLINSTALATION_SERVERMODULES_CLIENT = "20140721083134";

        /// <summary>
        /// Selects the packages to apply: at most one full installation chosen by
        /// findFullInstallation, plus hotfixes gathered over repeated findHotfixes passes. Results
        /// are keyed by Revision, so a revision returned by several passes is processed once. With
        /// downgrade true, a full installation or hotfix whose date merely differs from the
        /// installed one can be chosen. Packages that end up chosen are removed from rejectPackages
        /// before it is returned.
        /// </summary>
        public ICollection<IInstallInfo> FindAllApplicablePackages(ICollection<IInstallInfo> availablePackages,
            Dictionary<string, IInstalledInfoEx> instPackages, out Dictionary<IInstallInfo, string> rejectPackages,
            string serverversion, bool canIApplyServerUpdate, bool downgrade)
        {
            Trace.WriteLineIf(ssIntf.Enabled
                , string.Format("[{0}]|+FindAllApplicablePackages|{1}|{2}|{3}|{4}|{5}|{6}"
                , ssIntf.DisplayName
                , DateTime.Now.ToString("o"), availablePackages.Count, instPackages.Count, serverversion, canIApplyServerUpdate, downgrade
                ));

            //inicializace k vraceni updatu
            ICollection<IInstallInfo> appPackages = null;
            // Collects every accepted package by Revision; its Values are the return value, and a
            // revision already present is skipped on later passes, which is what lets the loop
            // end.
            Dictionary<string, IInstallInfo> packagesByRevision = new Dictionary<string, IInstallInfo>();

            //inicializace pohodlnosti z kopirovanim
            Dictionary<string, IInstalledInfoEx> watchInstPackages = instPackages;

            //inicializace promyslenych vyjimek pres ktere updatik prejde
            rejectPackages = new Dictionary<IInstallInfo, string>();

            //nalezeni nejnovejsi plne instalace
            IInstallInfo fullInstallPackage = findFullInstallation(watchInstPackages, availablePackages, serverversion, rejectPackages, canIApplyServerUpdate, downgrade);
            // With no eligible full installation, the hotfix search runs against the installed
            // state and server version exactly as given.
            if (fullInstallPackage != null)
            {
                // Called before the first findHotfixes pass, so that pass works on
                // watchInstPackages as updated for the chosen full installation. watchInstPackages
                // is the caller's own dictionary rather than a copy, so the caller's instPackages
                // reflects the same changes.
                InstalledInfo.makeVirtualInstalledInfos(watchInstPackages, new List<IInstallInfo> { fullInstallPackage });
                packagesByRevision.Add(fullInstallPackage.Revision, fullInstallPackage);
                // Hotfixes are then checked against the server version the chosen full
                // installation carries; if that is null, the serverVersion == null alternative
                // makes every server check in findHotfixes pass.
                serverversion = fullInstallPackage.ServerVersion;
            }

            //pripojeni ostatnich packagu k nalezenemu fullinstallu
            bool iterate;
            // Repeats while a pass adds a revision not seen before; each pass can raise
            // serverversion and changes watchInstPackages, so a later pass may accept hotfixes an
            // earlier pass rejected. A pass that returns only known revisions ends the loop.
            do
            {
                iterate = false;
                // findHotfixes returns at most one hotfix per package name and appends its own
                // rejections to the shared rejectPackages dictionary.
                appPackages = findHotfixes(watchInstPackages, availablePackages, serverversion, rejectPackages, canIApplyServerUpdate, downgrade);
                IInstallInfo[] appPackagesArray = new IInstallInfo[appPackages.Count];
                appPackages.CopyTo(appPackagesArray, 0);
                foreach (IInstallInfo instPackage in appPackagesArray)
                {
                    //pouziti vypocteni kompatibility verzí server
                    if (VersionComparer.compareVersion(instPackage.ServerVersion, serverversion) > 0)
                        serverversion = instPackage.ServerVersion;

                    // A revision is filtered and added only the first time it appears; on later
                    // passes it still raises serverversion above, but its ChangesInnerXml is not
                    // filtered a second time.
                    if (!packagesByRevision.ContainsKey(instPackage.Revision))
                    {
                        //ziskani lastsavedate
                        DateTime instalationDateCompare = new DateTime();
                        {
                            // Baseline for change filtering: the installed record with the same
                            // package name, otherwise the empty-string record of the full
                            // installation, otherwise DateTime.MinValue from new DateTime(), which
                            // keeps every change with a parsable date.
                            IInstalledInfoEx packageInstalationDate;
                            watchInstPackages.TryGetValue(instPackage.Name, out packageInstalationDate);
                            if (packageInstalationDate == null)
                            {
                                watchInstPackages.TryGetValue("", out packageInstalationDate);
                            }
                            if (packageInstalationDate != null)
                            {
                                // ParseExact throws if LastSaveDateString is null or not exactly
                                // in yyyyMMddHHmmss form, so a malformed installed date aborts the
                                // whole search.
                                instalationDateCompare = DateTime.ParseExact(packageInstalationDate.LastSaveDateString, "yyyyMMddHHmmss", null);
                            }
                        }
                        //ziskani menu revizi
                        string changesInnerXml = instPackage.ChangesInnerXml;
                        XmlDocument changesIndoc = new XmlDocument();
                        // The stored change list is a fragment that may have several top-level
                        // elements, so it is wrapped in one changesXml root to be parsed; LoadXml
                        // throws XmlException if the fragment is not well-formed.
                        changesIndoc.LoadXml("<changesXml>" + changesInnerXml + "</changesXml>");

                        //filtrace zmeny podle lastsavedate a sestaveni xmldocumntu
                        XmlDocument changesOutdoc = new XmlDocument();
                        changesOutdoc.LoadXml("<changesXml/>");
                        // //zmena matches change elements at any depth, and only matched elements
                        // are copied, so any other nodes of the fragment are dropped from the
                        // filtered list.
                        foreach (XmlElement zmena in changesIndoc.SelectNodes("//zmena"))
                        {
                            DateTime zmenaDatum;
                            // A missing or unparsable datum attribute leaves zmenaDatum at
                            // DateTime.MinValue, which never compares greater than the baseline,
                            // so such changes are always dropped. TryParse uses the current
                            // culture.
                            DateTime.TryParse(zmena.GetAttribute("datum"), out zmenaDatum);
                            // Keeps only changes strictly after the baseline; a change dated
                            // exactly at the installed date counts as already installed.
                            if (zmenaDatum.CompareTo(instalationDateCompare) > 0)
                            {
                                // ImportNode with deep true copies the element and its subtree
                                // into changesOutdoc, since a node cannot be appended to a
                                // document other than the one that owns it.
                                changesOutdoc.DocumentElement.AppendChild(changesOutdoc.ImportNode(zmena, true));
                            }
                        }

                        string newchangesInnerXml = changesOutdoc.DocumentElement.InnerXml;
                        // Replaces the package's change list through its ChangesInnerXml setter,
                        // so the returned package carries only changes newer than the baseline.
                        instPackage.ChangesInnerXml = newchangesInnerXml;

                        packagesByRevision.Add(instPackage.Revision, instPackage);
                        // Any new revision forces another pass, because the raised serverversion
                        // and updated installed state may qualify further hotfixes.
                        iterate = true;
                    }
                }
                // Applied after the whole pass, so every hotfix this pass returned, known
                // revisions included, is given to makeVirtualInstalledInfos before the next
                // findHotfixes call.
                InstalledInfo.makeVirtualInstalledInfos(watchInstPackages, appPackages);
            } while (iterate);

            //vypis zprav
            Trace.WriteLine("vysledne balicky");
            foreach (IInstallInfo pack in packagesByRevision.Values)
            {
                // A package rejected on an earlier pass, for example on server version before
                // serverversion was raised, but accepted later is removed here, so a returned
                // package is not also reported as rejected.
                if (rejectPackages.ContainsKey(pack))
                    rejectPackages.Remove(pack);

                // Logs each chosen package with its dates, server versions and already filtered
                // change list.
                Trace.WriteLine(string.Format("nazev balicku {0} revize {1} lastsavedate {2} location {3} minproductdate {4} minhotfixdate {5} requiredservervesion {6} serverversin {7} installtype {8} changesInnerxml {9}",
                    pack.Name, pack.Revision, pack.LastSaveDateString, pack.Location, pack.MinProductDateString, pack.MinHotfixDateString, pack.RequiredServerVersion, pack.ServerVersion, pack.InstallType, pack.ChangesInnerXml));
            }

            Trace.WriteLine("odmitnute balicky a duvody");
            foreach (KeyValuePair<IInstallInfo, string> pack in rejectPackages)
            {
                IInstallInfo rejectPack = pack.Key;
                // Format arguments are placed out of order; for full installations (InstallType
                // printing as i) the minimum product date is left blank, since
                // findFullInstallation does not read it.
                Trace.WriteLine(string.Format("minproductstring {3} lastsavedate {4} revize{2} location {1} {0}", pack.Value, rejectPack.Location, rejectPack.Revision, rejectPack.InstallType.ToString().ToLower() == "i" ? "" : rejectPack.MinProductDateString, rejectPack.LastSaveDateString));
            }

            ICollection<IInstallInfo> lastInstallList = packagesByRevision.Values;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-FindAllApplicablePackages|{1}|{2}", ssIntf.DisplayName,
                DateTime.Now.ToString("o"), lastInstallList == null ? "" : lastInstallList.Count.ToString()
            ));
            // The returned values carry no ordering guarantee beyond Dictionary enumeration order.
            return lastInstallList;
        }

        /// <summary>
        /// Strategy-driven variant: it skips findFullInstallation and, before searching, overwrites
        /// the LastSaveDateString of the empty-string installed entry with
        /// DEFAULT_LASTSAVEDATE_STRING_FULLINSTALATION_SERVERMODULES_CLIENT, so every comparison
        /// against the installed full installation uses that constant. This throws
        /// KeyNotFoundException when instPackages has no empty-string entry, and the write lands in
        /// the caller's dictionary. Unlike the bool overload it writes no entry trace.
        /// </summary>
        public ICollection<IInstallInfo> FindAllApplicablePackages(ICollection<IInstallInfo> availablePackages,
            Dictionary<string, IInstalledInfoEx> instPackages, out Dictionary<IInstallInfo, string> rejectPackages,
            string serverversion, bool canIApplyServerUpdate, string upgradeStrategy)
        {
            //inicializace k vraceni updatu
            ICollection<IInstallInfo> appPackages = null;
            Dictionary<string, IInstallInfo> packagesByRevision = new Dictionary<string, IInstallInfo>();
            
            //inicializace pohodlnosti z kopirovanim                   
            Dictionary<string, IInstalledInfoEx> watchInstPackages = instPackages;
            
            //inicializace promyslenych vyjimek pres ktere updatik prejde
            rejectPackages = new Dictionary<IInstallInfo, string>();

            //priprava pro nastaveni do instalace balicku se starou lastsavedate
            watchInstPackages[""].LastSaveDateString = DEFAULT_LASTSAVEDATE_STRING_FULLINSTALATION_SERVERMODULES_CLIENT;
            
            //pripojeni ostatnich packagu k nalezenemu fullinstallu
            bool iterate;
            // Only the two strategy names compared below turn on downgrade handling; the
            // comparison is case-sensitive, and any other value, including null, runs a normal
            // upgrade search.
            bool downgradeInstall = false;
            if(upgradeStrategy == "ClientServerModuleDownGrade" || "AisDowngradeStrategy" == upgradeStrategy)
            {
                downgradeInstall = true;
            }
            // Same fixed-point loop as the bool overload, but serverversion starts from the
            // caller's value because no full installation is chosen here.
            do
            {
                iterate = false;
                // With downgradeInstall true, findHotfixes also accepts hotfixes that are not
                // installed, and the newest build of each name whenever its date differs from the
                // installed one.
                appPackages = findHotfixes(watchInstPackages, availablePackages, serverversion, rejectPackages,canIApplyServerUpdate, downgradeInstall);
                IInstallInfo[] appPackagesArray = new IInstallInfo[appPackages.Count];
                appPackages.CopyTo(appPackagesArray, 0);
                foreach (IInstallInfo instPackage in appPackagesArray)
                {
                    //pouziti vypocteni kompatibility verzí server
                    if (VersionComparer.compareVersion(instPackage.ServerVersion, serverversion) > 0)
                        serverversion = instPackage.ServerVersion;

                    // As in the other overload, a revision is filtered and recorded only once
                    // across all passes.
                    if (!packagesByRevision.ContainsKey(instPackage.Revision))
                    {
                        //ziskani lastsavedate
                        DateTime instalationDateCompare = new DateTime();
                        {
                            IInstalledInfoEx packageInstalationDate;
                            watchInstPackages.TryGetValue(instPackage.Name, out packageInstalationDate);
                            if (packageInstalationDate == null)
                            {
                                watchInstPackages.TryGetValue("", out packageInstalationDate);
                            }
                            if (packageInstalationDate != null)
                            {
                                // The empty-string fallback reads the constant written at the
                                // start, so a package with no installed record of its own keeps
                                // only changes after that constant.
                                instalationDateCompare = DateTime.ParseExact(packageInstalationDate.LastSaveDateString, "yyyyMMddHHmmss", null);
                            }
                        }
                        //ziskani menu revizi
                        string changesInnerXml = instPackage.ChangesInnerXml;
                        XmlDocument changesIndoc = new XmlDocument();
                        // Wraps the change fragment in one root so LoadXml accepts it.
                        changesIndoc.LoadXml("<changesXml>" + changesInnerXml + "</changesXml>");

                        //filtrace zmeny podle lastsavedate a sestaveni xmldocumntu
                        XmlDocument changesOutdoc = new XmlDocument();
                        changesOutdoc.LoadXml("<changesXml/>");
                        foreach (XmlElement zmena in changesIndoc.SelectNodes("//zmena"))
                        {
                            DateTime zmenaDatum;
                            // An unparsable datum leaves DateTime.MinValue, so that change is
                            // dropped.
                            DateTime.TryParse(zmena.GetAttribute("datum"), out zmenaDatum);
                            if (zmenaDatum.CompareTo(instalationDateCompare) > 0)
                            {
                                changesOutdoc.DocumentElement.AppendChild(changesOutdoc.ImportNode(zmena, true));
                            }
                        }

                        string newchangesInnerXml = changesOutdoc.DocumentElement.InnerXml;
                        // The filtered change list replaces the package's own, as in the bool
                        // overload.
                        instPackage.ChangesInnerXml = newchangesInnerXml;


                        packagesByRevision.Add(instPackage.Revision, instPackage);
                        iterate = true;

                    }
                }
                // Gives this pass's result to makeVirtualInstalledInfos before the next
                // findHotfixes call.
                InstalledInfo.makeVirtualInstalledInfos(watchInstPackages, appPackages);
            } while (iterate);

            //vypis zprav
            Trace.WriteLine("vysledne balicky");
            foreach (IInstallInfo pack in packagesByRevision.Values)
            {
                // Drops accepted packages from the rejection list so no package is reported both
                // ways.
                if (rejectPackages.ContainsKey(pack))
                    rejectPackages.Remove(pack);

                Trace.WriteLine(string.Format("nazev balicku {0} revize {1} lastsavedate {2} location {3} minproductdate {4} minhotfixdate {5} requiredservervesion {6} serverversin {7} installtype {8} changesInnerxml {9}",
                    pack.Name, pack.Revision, pack.LastSaveDateString, pack.Location, pack.MinProductDateString, pack.MinHotfixDateString, pack.RequiredServerVersion, pack.ServerVersion, pack.InstallType, pack.ChangesInnerXml));
            }

            Trace.WriteLine("odmitnute balicky a duvody");
            foreach (KeyValuePair<IInstallInfo, string> pack in rejectPackages)
            {
                IInstallInfo rejectPack = pack.Key;
                Trace.WriteLine(string.Format("minproductstring {3} lastsavedate {4} revize{2} location {1} {0}", pack.Value, rejectPack.Location, rejectPack.Revision, rejectPack.InstallType.ToString().ToLower() == "i" ? "" : rejectPack.MinProductDateString, rejectPack.LastSaveDateString));
            }

            ICollection<IInstallInfo> lastInstallList = packagesByRevision.Values;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-FindAllApplicablePackages|{1}|{2}", ssIntf.DisplayName,
                DateTime.Now.ToString("o"), lastInstallList == null ? "" : lastInstallList.Count.ToString()
            ));
            return lastInstallList;
        }

        /// <summary>
        /// Entry point taking a bool downgrade flag: collects installed and available packages,
        /// lets BrevirHackCache patch the package list for network paths, works out whether server
        /// updates may be applied, and hands selection to the bool FindAllApplicablePackages
        /// overload. The package source depends only on dialogupPath and the shared-folder
        /// configuration.
        /// </summary>
        public ICollection<IInstallInfo> GetApplicablePackages(string productCode,
            string deployXmlPath, string dialogupPath, string userId, string password, string serverversion, string url, string nettype, bool downgrade)
        {
            // The password is logged as a fixed mask, never its value; a null nettype is logged as
            // an empty string.
            Trace.WriteLineIf(ssIntf.Enabled
                , string.Format("[{0}|+GetApplicablePackages Zacatek {6} +GetXmlDocumentOfApplicablePackages - ziskavani updatu volane parametry productcode:{1}|deployxmlpath:{2}|serverversion:{3}|dialogup:{4}|url:{5}|user:{7}|password:{8}|nettype:{9}|downgrade:{10}] ]"
                , ssIntf.DisplayName, productCode, deployXmlPath, serverversion, dialogupPath, url, DateTime.Now.ToString("o"), userId, "****", (nettype == null ? "" : nettype), downgrade)
                );

            //zjisteni instalovanych prezentacnich vrstev
            ProductInstalledInfos installedPackages = deployXmlPath != null ? new ProductInstalledInfos(productCode, deployXmlPath) : new ProductInstalledInfos(productCode);
            
            // Package source: a null dialogupPath means the web service at url with the given
            // credentials; any non-null path, an empty one included, selects one of the two
            // network sources.
            ICollection<IInstallInfo> availablePackages;
            //verze DLL pro web
            if (dialogupPath == null)
            {
                // userId and password are used only on this web branch.
                WebPackages webPackages = new WebPackages(productCode, url, userId, password);
                availablePackages = webPackages.GetWebPackagesInfos();
            }
            //verze DLL pro Network 
            else
            {
                // A shared-folder configuration reads packages from dialogupPath through
                // LocalNetworkPackages; otherwise GetLocalWebPackagesInfos is asked with the same
                // path.
                if (windowsUpdateHelper.IsSharedFolderConfig() == true)
                {
                    LocalNetworkPackages localNetworkPackages = new LocalNetworkPackages(dialogupPath,productCode);
                    availablePackages = localNetworkPackages.GetLocalNetworkPackages();
                }
                else
                {
                    availablePackages = windowsUpdateHelper.GetLocalWebPackagesInfos(productCode, dialogupPath);

                }
            }

            // Installed packages keyed by Name; Add throws ArgumentException if two installed
            // records share a name. findFullInstallation and findHotfixes index the empty-string
            // key directly and throw KeyNotFoundException if no installed record has that name.
            Dictionary<string,IInstalledInfoEx> instPackages = new Dictionary<string, IInstalledInfoEx>();
            foreach (InstalledInfo installedPackage in installedPackages.InstalledInfos)
            {
                instPackages.Add(installedPackage.Name, installedPackage);
            }

            //slezeni pripadne rozbitého brevíře NetMidia klienta plná instalace jí je kvuli hotfixum nebo new lastsavedata
            if (!string.IsNullOrEmpty(dialogupPath))
            {
                // Runs only for a non-empty dialogupPath, so both the web branch and an empty path
                // skip it.
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|starting BrevirHack|{1}",
                ssIntf.DisplayName, DateTime.Now.ToString("o")
                ));
                BrevirHackCache brevirHack  = new BrevirHackCache();
                if(brevirHack.IsMiscentral(productCode, dialogupPath))
                {
                     // HackBrevir receives availablePackages by ref and may replace the
                     // collection, so the selection below works on whatever it leaves there.
                     brevirHack.HackBrevir(productCode, ref availablePackages);
                }
                
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|done BrevirHack|{1}",
                ssIntf.DisplayName, DateTime.Now.ToString("o")
                ));

            }
            
            //DLL verze pro web
            Dictionary<IInstallInfo, string> rejectPackages;
            // The result lets a package whose own ServerVersion ranks at or above the current
            // server version pass the server checks in findFullInstallation and findHotfixes.
            bool serverApply = Computer.CanIApplyServerUpdate(nettype, dialogupPath);
            // rejectPackages is filled but not handed back to the caller; the rejections only
            // reach the trace output.
            ICollection<IInstallInfo> applicablePackageList = FindAllApplicablePackages(availablePackages, instPackages, out rejectPackages, serverversion, serverApply, downgrade);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetApplicablePackages|{1}|{2}",
                ssIntf.DisplayName, DateTime.Now.ToString("o"), applicablePackageList == null ? "" : applicablePackageList.Count.ToString()
                ));
            return applicablePackageList;
        }

        /// <summary>
        /// Same gathering steps as the bool overload, but selection goes to the strategy overload,
        /// which replaces the installed full installation date with a fixed constant and derives
        /// downgrading from the strategy name.
        /// </summary>
        public ICollection<IInstallInfo> GetApplicablePackages(string productCode,
            string deployXmlPath, string dialogupPath, string userId, string password, string serverversion, string url, string nettype, string upgradestrategy)
        {
            // This trace omits the strategy string; only the gathering parameters are logged.
            Trace.WriteLineIf(ssIntf.Enabled
                , string.Format("[{0}|+GetApplicablePackages Zacatek {6} +GetXmlDocumentOfApplicablePackages - ziskavani updatu volane parametry productcode:{1}|deployxmlpath:{2}|serverversion:{3}|dialogup:{4}|url:{5}|user:{7}|password{8}|nettype{9}] ]"
                , ssIntf.DisplayName, productCode, deployXmlPath, serverversion, dialogupPath, url, DateTime.Now.ToString("o"), userId, "****", (nettype == null ? "" : nettype))
                );

            //zjisteni instalovanych prezentacnich vrstev
            ProductInstalledInfos installedPackages = deployXmlPath != null ? new ProductInstalledInfos(productCode, deployXmlPath) : new ProductInstalledInfos(productCode);

            ICollection<IInstallInfo> availablePackages;
            //verze DLL pro web
            if (dialogupPath == null)
            {
                WebPackages webPackages = new WebPackages(productCode, url, userId, password);
                availablePackages = webPackages.GetWebPackagesInfos();
            }
            //verze DLL pro Network 
            else
            {
                if (windowsUpdateHelper.IsSharedFolderConfig() == true)
                {
                    LocalNetworkPackages localNetworkPackages = new LocalNetworkPackages(dialogupPath,productCode);
                    availablePackages = localNetworkPackages.GetLocalNetworkPackages();
                }
                else
                {
                    availablePackages = windowsUpdateHelper.GetLocalWebPackagesInfos(productCode, dialogupPath);

                }
            }

            // Same name-keyed map; the strategy overload later sets LastSaveDateString on the
            // object stored here under the empty-string key.
            Dictionary<string, IInstalledInfoEx> instPackages = new Dictionary<string, IInstalledInfoEx>();
            foreach (InstalledInfo installedPackage in installedPackages.InstalledInfos)
            {
                instPackages.Add(installedPackage.Name, installedPackage);
            }

            //slezeni pripadne rozbitého brevíře NetMidia klienta plná instalace jí je kvuli hotfixum nebo new lastsavedata
            if (!string.IsNullOrEmpty(dialogupPath))
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|starting BrevirHack|{1}",
                ssIntf.DisplayName, DateTime.Now.ToString("o")
                ));
                BrevirHackCache brevirHack = new BrevirHackCache();
                if (brevirHack.IsMiscentral(productCode, dialogupPath))
                {
                    brevirHack.HackBrevir(productCode, ref availablePackages);
                }

                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|done BrevirHack|{1}",
                ssIntf.DisplayName, DateTime.Now.ToString("o")
                ));

            }

            //DLL verze pro web
            Dictionary<IInstallInfo, string> rejectPackages;
            bool serverApply = Computer.CanIApplyServerUpdate(nettype, dialogupPath);
            // upgradestrategy is passed through unchanged; only two exact names turn on downgrade
            // handling.
            ICollection<IInstallInfo> applicablePackageList = FindAllApplicablePackages(availablePackages, instPackages, out rejectPackages, serverversion, serverApply, upgradestrategy);

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetApplicablePackages|{1}|{2}",
                ssIntf.DisplayName, DateTime.Now.ToString("o"), applicablePackageList == null ? "" :
                                                                applicablePackageList.Count.ToString()
                ));
            return applicablePackageList;
        }
        #endregion

        #region privadni metody



        /// <summary>
        /// Picks the full installation (type I) with the greatest LastSaveDateString among those
        /// newer than the installed full installation or, when downgrade is set, among those whose
        /// date merely differs from it. A candidate failing the date test or the server check is
        /// added to rejectPackages; returns null when none qualifies. Dates are parsed as long, so
        /// 14-digit yyyyMMddHHmmss strings compare in time order, and any unparsable date throws
        /// InvalidOperationException.
        /// </summary>
        private IInstallInfo findFullInstallation(Dictionary<string, IInstalledInfoEx> installedInfos, ICollection<IInstallInfo> availablePackages, string serverVersion, Dictionary<IInstallInfo, string> rejectPackages, bool canIApplyServerUpdate, bool downgrade)
        {
            //nalezena lastsavedate
            IInstallInfo bestFullInstallInfo = null;

            // Packages of other install types are ignored here and left to findHotfixes.
            foreach (IInstallInfo installPackage in availablePackages)
            {
                if (installPackage.InstallType == InstallType.I)
                {
                    //systém provádí upgrade pokud je update lastsavedate starši jak stávající
                    long installedPackageLastSaveDateNumber;
                    if (!long.TryParse(installPackage.LastSaveDateString, out installedPackageLastSaveDateNumber))
                    {
                        throw new InvalidOperationException(string.Format(
                            "Nepodařilo se rozparsovat  datum vydání {0} plné instalace revize {1}", installPackage.LastSaveDateString,
                            installPackage.Revision)
                            );
                    }
                    long installedPackageLastSaveDateNumberStroj;
                    // The installed full installation date is re-read for every candidate;
                    // installedInfos[""] throws KeyNotFoundException when there is no such entry.
                    if (!long.TryParse(installedInfos[""].LastSaveDateString, out installedPackageLastSaveDateNumberStroj))
                    {
                        throw new InvalidOperationException(string.Format(
                            "Nepodařilo rozparsovat datum vydání {0}", installedInfos[""].LastSaveDateString)
                            );
                    }
                    // Example with installed date 100: candidate 200 passes; candidate 50 passes
                    // only with downgrade; a candidate dated exactly 100 never passes, even with
                    // downgrade.
                    if (installedPackageLastSaveDateNumber > installedPackageLastSaveDateNumberStroj || (downgrade && installedPackageLastSaveDateNumber != installedPackageLastSaveDateNumberStroj))
                    {
                        // Because && binds tighter than ||, this accepts when any holds:
                        // RequiredServerVersion is non-null and compareVersion ranks it at or
                        // below serverVersion; serverVersion is null; canIApplyServerUpdate is
                        // true and the non-null ServerVersion ranks at or above serverVersion; or
                        // RequiredServerVersion is null. So a package needing a newer server still
                        // passes if the server may be updated to its version.
                        if (VersionComparer.compareVersion(installPackage.RequiredServerVersion, serverVersion) <= 0
                            && installPackage.RequiredServerVersion != null
                            || (serverVersion == null ||
                                (installPackage.ServerVersion != null && canIApplyServerUpdate
                                && VersionComparer.compareVersion(installPackage.ServerVersion, serverVersion) >= 0
                                || installPackage.RequiredServerVersion == null)))
                        {
                            // Keeps the later of the two dates; on equal dates the package met
                            // first stays. A passing candidate that loses is not recorded as
                            // rejected.
                            if (bestFullInstallInfo != null)
                            {
                                long bestFullInstallInfoLastSaveDateNumber;
                                if (!long.TryParse(bestFullInstallInfo.LastSaveDateString, out bestFullInstallInfoLastSaveDateNumber))
                                {
                                    throw new InvalidOperationException(string.Format(
                                        "Nepodřilo se rozparsovat datum vydání {0} plné instalace revize {1}" 
                                        , bestFullInstallInfo.LastSaveDateString
                                        , bestFullInstallInfo.Revision)
                                        );
                                }
                                if (installedPackageLastSaveDateNumber > bestFullInstallInfoLastSaveDateNumber)
                                {
                                    bestFullInstallInfo = installPackage;
                                }
                            }
                            else
                            {
                                bestFullInstallInfo = installPackage;
                            }
                        }
                        else
                        {
                            // Newer than the installed full installation, but no server condition
                            // held.
                            rejectPackages.Add(installPackage, "nespravna verze server - plna instalace");
                        }
                    }
                    else
                    {
                        // Not newer than the installed full installation or, under downgrade,
                        // dated exactly the same.
                        rejectPackages.Add(installPackage, "plna instalace ma starsi datum nez soucasna");
                    }
                }
            }
            return bestFullInstallInfo;
        }

        /// <summary>
        /// Returns at most one hotfix (type H) per package name: the newest that passes the date,
        /// minimum product date, server version and minimum hotfix date checks against
        /// installedInfos. It is called once per loop pass with the same rejectPackages, so each
        /// rejection is guarded by ContainsKey to keep Dictionary.Add from throwing on a repeat. In
        /// a shared-folder configuration an installed hotfix counts as at least as new as the full
        /// installation, and outside downgrade a hotfix must be newer than the full installation.
        /// </summary>
        private ICollection<IInstallInfo> findHotfixes(Dictionary<string, IInstalledInfoEx> installedInfos,
            ICollection<IInstallInfo> availablePackages, string serverVersion, Dictionary<IInstallInfo, string> rejectPackages
            , bool canIApplyServerUpdate, bool downgrade)
        {
            //redukce na novejší balicky
            //nalezene balicky
            Dictionary<string, IInstallInfo> bestpacks = new Dictionary<string, IInstallInfo>();

            // Date of the installed full installation, used as the floor in shared-folder
            // comparisons and for the minimum product and hotfix date checks.
            long mainlastsavedatenumber;
            if (!long.TryParse(installedInfos[""].LastSaveDateString, out mainlastsavedatenumber))
            {
                throw new InvalidOperationException(string.Format(
                    "Nepodařilo se rozparsovat datum vydání plné instalace {0}", installedInfos[""].LastSaveDateString)
                    );
            }

            IInstallInfo[] availablePackagesArray = new IInstallInfo[availablePackages.Count];
            availablePackages.CopyTo(availablePackagesArray, 0);

            Dictionary<string, long> installPackageNameLastsavedate = new Dictionary<string, long>();
            // Under downgrade, records for each name the greatest LastSaveDateString across all
            // available packages of any type, e.g. builds 100 and 300 of one name give 300; only
            // that build can replace an installed one with a different date.
            if (downgrade == true)
            {
                foreach (IInstallInfo installPackage in availablePackages)
                {
                    //systém provádí upgray pokud je update lastsavedate starši jak stávající            
                    long installedPackageLastSaveDateNumber;
                    if (!long.TryParse(installPackage.LastSaveDateString, out installedPackageLastSaveDateNumber))
                    {
                        throw new InvalidOperationException(string.Format(
                            "Nepodařilo se rozparsovat datum vydání {0} hotfix  {1} k instalaci downgrade", installPackage.LastSaveDateString, installPackage.Name)
                            );
                    }
                    if (installPackageNameLastsavedate.ContainsKey(installPackage.Name) == false)
                    {
                        installPackageNameLastsavedate.Add(installPackage.Name, installedPackageLastSaveDateNumber);
                    }
                    else if (installPackageNameLastsavedate[installPackage.Name] < installedPackageLastSaveDateNumber)
                    {
                        installPackageNameLastsavedate[installPackage.Name] = installedPackageLastSaveDateNumber;
                    }
                }
            }
            for (int i = 0; i != availablePackagesArray.Length; i++)
            {
                IInstallInfo installPackage = availablePackagesArray[i];
                // Only hotfixes are considered; full installations are handled by
                // findFullInstallation.
                if (installPackage.InstallType == InstallType.H)
                {
                    //kontrola jestli je uz hotfix nainstalován
                    IInstalledInfoEx installedInfo;
                    installedInfos.TryGetValue(installPackage.Name, out installedInfo);
                    // Stays 0 for a hotfix that is not installed; the checks below test
                    // installedInfo for null before relying on it, apart from the reject message.
                    long installedinfolastSaveDateStringLong = 0;
                    if (installedInfo != null)
                    {
                        if (!long.TryParse(installedInfo.LastSaveDateString, out installedinfolastSaveDateStringLong))
                        {
                            throw new InvalidOperationException(string.Format(
                                "Nepodařilo se rozparsovat datum vydání {0} hotfixu {1} k instalaci", installedInfo.LastSaveDateString, installedInfo.Name)
                                );
                        }

                        // Shared-folder configuration: an installed hotfix older than the full
                        // installation counts as dated at the full installation, e.g. hotfix 100
                        // with main 200 becomes 200, so an available build must exceed 200 to be
                        // newer.
                        if (windowsUpdateHelper.IsSharedFolderConfig())
                        {
                            if (mainlastsavedatenumber > installedinfolastSaveDateStringLong)
                            {
                                installedinfolastSaveDateStringLong = mainlastsavedatenumber;
                            }
                        }


                    }



                    long availableLastSaveDateNumber;
                    if (!long.TryParse(installPackage.LastSaveDateString, out availableLastSaveDateNumber))
                    {
                        throw new InvalidOperationException(string.Format(
                            "Nepodařilo se rozparsovat datum vydání {0} revize  {1}", installPackage.LastSaveDateString, installPackage.Revision)
                            );
                    }
                    // With && binding tighter than ||: an installed hotfix is eligible when the
                    // build is newer than its installed date and, in shared-folder mode, newer
                    // than the full installation; under downgrade, a not-installed hotfix or the
                    // newest build of its name with a differing date; outside that, a
                    // not-installed hotfix that, in shared-folder mode, is newer than the full
                    // installation. Example in shared mode with main 200: installed 150 becomes
                    // 200, so build 180 is rejected and build 250 passes.
                    if ((installedInfo != null
                            && installedinfolastSaveDateStringLong < availableLastSaveDateNumber
                            && (mainlastsavedatenumber < availableLastSaveDateNumber || !windowsUpdateHelper.IsSharedFolderConfig()))
                        || (downgrade && (availableLastSaveDateNumber != installedinfolastSaveDateStringLong && installPackageNameLastsavedate[installPackage.Name] == availableLastSaveDateNumber || installedInfo == null))
                        || (installedInfo == null && (mainlastsavedatenumber < availableLastSaveDateNumber || !windowsUpdateHelper.IsSharedFolderConfig()))
                        )
                    {
                        //ma minimalni verzi verzi plne instalace
                        long installPackageMinproductDatenNumber;
                        // A null or unparsable MinProductDateString throws instead of skipping the
                        // hotfix.
                        if (!long.TryParse(installPackage.MinProductDateString, out installPackageMinproductDatenNumber))
                        {
                            throw new InvalidOperationException(string.Format("Nepodařilo se rozparsovat minproductdate {0} hotfixu {1} k instalaci.", installPackage.MinProductDateString, installPackage.Name));
                        }
                        long installedPackageLastSaveDateNumber;
                        if (!long.TryParse(installedInfos[""].LastSaveDateString, out installedPackageLastSaveDateNumber))
                        {
                            throw new InvalidOperationException(string.Format(
                                "Nepodařilo se rozparsovat datum vydání plné instalace {0}", installedInfos[""].LastSaveDateString));
                        }
                        // The hotfix needs a full installation at least as new as its minimum
                        // product date, e.g. minimum 200 with installed 150 is rejected.
                        if (installPackageMinproductDatenNumber <= installedPackageLastSaveDateNumber)
                        {
                            // Same four-way server test as findFullInstallation; serverVersion is
                            // the value the loop in FindAllApplicablePackages has raised so far,
                            // so a later pass can accept a hotfix rejected on an earlier one.
                            if (VersionComparer.compareVersion(installPackage.RequiredServerVersion, serverVersion) <= 0
                            && installPackage.RequiredServerVersion != null
                            || (serverVersion == null || (installPackage.ServerVersion != null && canIApplyServerUpdate
                                && VersionComparer.compareVersion(installPackage.ServerVersion, serverVersion) >= 0
                                || installPackage.RequiredServerVersion == null)
                                ))
                            {
                                //jsou definovany pozadavky na minimalni verzi hotfixu
                                if (installPackage.MinHotfixDateString != null)
                                {
                                    long installPackageMinHotfixDatNumber;
                                    if (!long.TryParse(installPackage.MinHotfixDateString, out installPackageMinHotfixDatNumber))
                                    {
                                        throw new InvalidOperationException(string.Format(
                                            "Nepodařilo se rozparsovat minhotfixdate {0} u hotfixu {1}", installPackage.MinHotfixDateString, installPackage.Name)
                                            );
                                    }
                                    // With a minimum hotfix date set, an installed hotfix must
                                    // already be dated at or after it (after the shared-folder
                                    // raise), and a not-installed one passes only if the full
                                    // installation date reaches it; e.g. minimum 120 with an
                                    // installed hotfix at 100 is rejected.
                                    if ((installedInfo != null
                                        && installedinfolastSaveDateStringLong >= installPackageMinHotfixDatNumber)
                                        || (installedInfo == null
                                        && installPackageMinHotfixDatNumber <= installedPackageLastSaveDateNumber))
                                    {
                                        //aktualizace best info o jeden porexistencni hotfix
                                        if (bestpacks.ContainsKey(installPackage.Name))
                                        {
                                            long installedPackageLastSaveDateNumberInt;
                                            if (!long.TryParse(bestpacks[installPackage.Name].LastSaveDateString, out installedPackageLastSaveDateNumberInt))
                                            {
                                                throw new InvalidOperationException(string.Format(
                                                    "Nepoda5ilo se rozparsovat datum vydání {0} hotfixu {1}", bestpacks[installPackage.Name].LastSaveDateString, installPackage.Name)
                                                    );
                                            }

                                            // A newer build of the same name replaces the current
                                            // pick, and the replaced build is not added to
                                            // rejectPackages; an equal or older build is rejected.
                                            if (installedPackageLastSaveDateNumberInt < availableLastSaveDateNumber)
                                            {
                                                bestpacks[installPackage.Name] = installPackage;
                                            }
                                            else if (rejectPackages.ContainsKey(installPackage) == false)
                                            {
                                                rejectPackages.Add(installPackage, "byl vybran jiz novejsi hotfix");
                                            }
                                        }
                                        else
                                        {
                                            bestpacks.Add(installPackage.Name, installPackage);
                                        }
                                    }
                                    else if (rejectPackages.ContainsKey(installPackage) == false)
                                    {
                                        rejectPackages.Add(installPackage, "nespravny minhotfixdate lastsavedate u nainst. hotfixu " + installedinfolastSaveDateStringLong);
                                    }
                                }
                                else
                                {
                                    if (bestpacks.ContainsKey(installPackage.Name))
                                    {
                                        long installedPackageLastSaveDateStringInt;
                                        if (!long.TryParse(bestpacks[installPackage.Name].LastSaveDateString, out installedPackageLastSaveDateStringInt))
                                        {
                                            // This branch throws InvalidCastException, not
                                            // InvalidOperationException, when the current pick's
                                            // date does not parse.
                                            throw new InvalidCastException(string.Format(
                                                "Nepodřilo se rozparsovat datum vydání {0} hotfixu k instalaci {1}", bestpacks[installPackage.Name].LastSaveDateString, installPackage.Name)
                                                );
                                        }
                                        if (installedPackageLastSaveDateStringInt < availableLastSaveDateNumber)
                                        {
                                            bestpacks[installPackage.Name] = installPackage;
                                        }
                                        else if (rejectPackages.ContainsKey(installPackage) == false)
                                        {
                                            rejectPackages.Add(installPackage, "byl vybran jiz novejsi hotfix");
                                        }
                                    }
                                    else
                                    {
                                        // The first build of this name to pass every check becomes
                                        // the pick.
                                        bestpacks.Add(installPackage.Name, installPackage);
                                    }
                                }
                            }
                            else if (rejectPackages.ContainsKey(installPackage) == false)
                            {
                                // No server condition held for this hotfix.
                                rejectPackages.Add(installPackage, "nespravna verze serveru - hotfix");
                            }
                        }
                        else if (rejectPackages.ContainsKey(installPackage) == false
                        && rejectPackages.ContainsKey(installPackage) == false)
                        {
                            // The full installation is older than this hotfix's minimum product
                            // date.
                            rejectPackages.Add(installPackage, "MinProductDateString se nerovna lastsavedatestringu plne instalace - hotfix");
                        }
                    }
                    else
                    {

                        // Not eligible by date, e.g. not newer than the installed build, or not
                        // newer than the full installation in shared-folder mode.
                        if (rejectPackages.ContainsKey(installPackage) == false
                            && rejectPackages.ContainsKey(installPackage) == false)
                        {
                            rejectPackages.Add(installPackage, "hotfix je starsi nez nainstalovany");
                        }
                    }
                }

            }
            // Values of a dictionary keyed by name, so at most one hotfix per name reaches the
            // caller.
            return bestpacks.Values;
        }


        #endregion
    }
}
