/*
 * Describes an MSI package as an IInstallInfo and IInstalledInfo. LoadFromMsi opens the package,
 * reads summary information and a fixed set of Property-table values into a string dictionary, and
 * picks the install type from whether a hotfix name is present. The constructor copies that
 * dictionary into fields, which the properties expose. The keys LoadFromMsi writes must match the
 * ones the constructor looks up, because a key that does not match leaves its field null without
 * any error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dialog.Win32;
using static Dialog.Win32.Msi;
using Trace = System.Diagnostics.Trace;

namespace valvivex.update
{
    /// <summary>
    /// Values are copied once at construction; only ChangesInnerXml and LastSaveDateString can
    /// change afterwards.
    /// </summary>
    public class FileInstallInfo : IInstallInfo, IInstalledInfo
    {
        public FileInstallInfo(Dictionary<string, string> fileInsInfs)
        {

            // Keys missing from the dictionary leave the matching fields null. A missing
            // installType entry leaves it at its default, I.
            string installTypeString;
            // Enum.Parse is case-sensitive and throws on a name that is not an InstallType member;
            // LoadFromMsi writes "I" or "H" through InstallType.ToString, so its values always
            // parse.
            if (fileInsInfs.TryGetValue("installType", out installTypeString) && installTypeString != null)
                installType = (InstallType)Enum.Parse(typeof(InstallType), installTypeString);
            fileInsInfs.TryGetValue("changesInnerXml", out changesInnerXml);
            fileInsInfs.TryGetValue("lastSaveDateString", out lastSaveDateString);
            string tmp = null;
            fileInsInfs.TryGetValue("location", out tmp);
            // location is required: if the key is missing, tmp stays null and new Uri throws. An
            // absolute local path, as LoadFromMsi produces, becomes a file URI.
            location = new Uri(tmp);
            fileInsInfs.TryGetValue("minproductdate", out minproductdate);
            fileInsInfs.TryGetValue("minhotfixdatestring", out minhotfixdatestring);
            fileInsInfs.TryGetValue("mismsiinstall", out mismsiinstall);
            fileInsInfs.TryGetValue("misprequisites", out misprequisites);
            fileInsInfs.TryGetValue("nestedMsiPackageInfo", out nestedMsiPackageInfo);
            fileInsInfs.TryGetValue("productCode", out productCode);
            fileInsInfs.TryGetValue("requiredServerVersion", out requiredServerVersion);
            fileInsInfs.TryGetValue("serverVersion", out serverVersion);
            fileInsInfs.TryGetValue("version", out version);
            fileInsInfs.TryGetValue("revision", out revision);
            fileInsInfs.TryGetValue("upgradeCode", out upgradeCode);
            fileInsInfs.TryGetValue("name", out name);

        }

        public string ChangesInnerXml
        {
            get { return changesInnerXml; }
            set { changesInnerXml = value; }
        }

        public string Description
        {
            get { return "Plná instalace."; }
        }

        public InstallType InstallType
        {
            get { return installType; }
        }

        public string LastSaveDateString
        {
            get { return lastSaveDateString; }
            set { lastSaveDateString = value; }
        }

        public Uri Location
        {
            get { return location; }
        }

        public string MinHotfixDateString
        {
            get { return minhotfixdatestring; }
        }

        public string MinProductDateString
        {
            get { return minproductdate; }
        }

        public string MisMsiInstall
        {
            get { return mismsiinstall; }
        }

        public string MisPrerequeusites
        {
            get { return misprequisites; }
        }
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Parses the stored XML again on every read and wraps its /amiupInfo root in a new
        /// one-element list. Returns null, not an empty sequence, when the package had no nested
        /// package value.
        /// </summary>
        public IEnumerable<IAmiupInfo> NestedMsiPackage
        {
            get
            {
                List<IAmiupInfo> infos = null;
                if (nestedMsiPackageInfo != null)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(nestedMsiPackageInfo);
                    IAmiupInfo ininfo = new AmiupInfo((XmlElement)(xd.SelectSingleNode("/amiupInfo")));
                    infos = new List<IAmiupInfo>();
                    infos.Add(ininfo);
                }
                return infos;
            }
        }

        public string ProductCode
        {
            get { return productCode; }
        }

        public string RequiredServerVersion
        {
            get { return requiredServerVersion; }
        }

        public string Revision
        {
            get { return revision; }
        }

        public string ServerVersion
        {
            get { return serverVersion; }
        }

        /// <summary>
        /// Always 0, so InstallInfoXml writes a size of 0 for packages loaded this way.
        /// </summary>
        public long Size
        {
            get { return 0; }
        }

        public string UpgradeCode
        {
            get { return upgradeCode; }
        }

        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// Relative paths are resolved against the current directory first, so location always
        /// holds an absolute path.
        /// </summary>
        public static FileInstallInfo LoadFromMsi(string fullMsiFileName)
        {
            fullMsiFileName = Path.GetFullPath(fullMsiFileName);
            Dictionary<string, string> d = new Dictionary<string, string>();

            d.Add("location", fullMsiFileName);
            // The package and the summary stream are both disposed before the constructor runs;
            // everything the constructor needs is copied into strings first.
            using (MsiPackage msim = new MsiPackage(fullMsiFileName, true))
            {


                using (var sum = new MsiSummary(fullMsiFileName))
                {
                    // The last-save time is stored as a 14-digit yyyyMMddHHmmss string. Because
                    // the width is fixed, comparing two such strings as numbers, as
                    // InstalledInfo.makeVirtualInstalledInfos does, follows time order.
                    DateTime lastSaveDate = sum.GetPropertyAsDatetime(SummaryPropertyId.PID_LASTSAVE_DTM);
                    d.Add("lastSaveDateString", lastSaveDate.ToString("yyyyMMddHHmmss"));
                    d.Add("revision", sum.GetPropertyAsString(SummaryPropertyId.PID_REVNUMBER));

                }

                // Each value is a scalar query on the Property table. Every key is added with
                // Dictionary.Add, so each key may appear only once; a second Add of the same key
                // would throw.
                d.Add("productCode", msim.QueryScalarString(
                        "SELECT Value FROM Property WHERE Property='ProductCode'"));

                d.Add("version", msim.QueryScalarString(
                      "SELECT Value FROM Property WHERE Property='ProductVersion'"));


                d.Add("changesInnerXml", msim.QueryScalarString(
                  "SELECT Value FROM Property WHERE Property='MISCHANGESXML'"));

                d.Add("serverVersion", msim.QueryScalarString(
                     "SELECT Value FROM Property WHERE Property='MISSERVERVERSION'"));

                d.Add("requiredServerVersion", msim.QueryScalarString(
                     "SELECT Value FROM Property WHERE Property='MISREQUIREDSERVERVERSION'"));

                d.Add("mismsiinstall", msim.QueryScalarString(
                      "SELECT Value FROM Property WHERE Property='MISMSIINSTALL'"));

                d.Add("misprequisites", msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='MISPREREQUESITES'"));

                d.Add("minhotfixdatestring", msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='MINHOTFIXDATE'"));

                d.Add("minproductdate", msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='MISHOTFIXMINPRODUCTDATE'"));

                d.Add("nestedMsiPackageInfo", msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='NESTEDMSIPACKAGE'"));

                d.Add("upgradeCode", msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='UpgradeCode'"));



                // MISHOTFIXNAME decides the kind. A null result means a full install (I) with an
                // empty name; any value means a hotfix (H) named by that value.
                var hotfixName = msim.QueryScalarString(
                       "SELECT Value FROM Property WHERE Property='MISHOTFIXNAME'");

                if (hotfixName == null)
                {
                    d.Add("name", "");
                    d.Add("installType", InstallType.I.ToString());
                }
                else
                {
                    d.Add("name", hotfixName);
                    d.Add("installType", InstallType.H.ToString());
                }

            }

            return new FileInstallInfo(d);

        }

        private string changesInnerXml;


        private InstallType installType;

        private string lastSaveDateString;

        private Uri location;

        private string minhotfixdatestring;
        private string minproductdate;
        private string mismsiinstall;
        private string misprequisites;
        private string name;

        private string nestedMsiPackageInfo;

        private string productCode;

        private string requiredServerVersion;
        private string revision;

        private string serverVersion;
        private string upgradeCode;
        private string version;
    }
}
