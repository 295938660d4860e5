/*
 * Represents a package recorded as installed, built from a deploy XML element, a registry value or
 * a package that is about to be installed. Every factory builds the same six-key string dictionary
 * and passes it to the constructor, which requires all six keys and parses installedDate back into
 * a DateTime. makeVirtualInstalledInfos merges pending packages into a name-keyed map of installed
 * ones, so that newer packages replace the entries they supersede.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Xml;

namespace valvivex.update
{
    public class InstalledInfo : IInstalledInfoEx
    {
        /// <summary>
        /// All six keys must be present; a missing one makes the indexer throw. installedDate is
        /// parsed with the current culture, which matches the ToString the factories use. If
        /// parsing fails, the date is DateTime.MinValue.
        /// </summary>
        public InstalledInfo(Dictionary<string, string> installInformations)
        {
            ProductCode = installInformations["productCode"];
            Name = installInformations["name"];
            Revision = installInformations["revision"];
            Version = installInformations["version"];
            LastSaveDateString = installInformations["lastSaveDateString"];
            DateTime.TryParse(installInformations["installedDate"], out installedDate);
            InstalledDate = installedDate;
        }




        public DateTime InstalledDate
        {
            get { return installedDate; }
            protected set { installedDate = value; }
        }

        public string LastSaveDateString
        {
            get { return lastSaveDateString; }
            set { lastSaveDateString = value; }
        }

        public string Name
        {
            get { return name; }
            protected set { name = value; }
        }

        public string ProductCode
        {
            get { return productCode; }
            protected set { productCode = value; }
        }

        public string Revision
        {
            get { return revision; }
            protected set { revision = value; }
        }

        public string Version
        {
            get { return version; }
            protected set { version = value; }
        }



        /// <summary>
        /// Reads the short deploy attributes ls, pc, rv, pv and hn, plus the install date id and
        /// time it. GetAttribute returns an empty string for a missing attribute, so a missing hn
        /// gives the base package name "".
        /// </summary>
        public static InstalledInfo LoadFromDeployXmlElement(XmlElement xhi)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            string ls = xhi.GetAttribute("ls");
            d.Add("lastSaveDateString", ls);

            string pc = xhi.GetAttribute("pc");
            d.Add("productCode", pc);

            string rev = xhi.GetAttribute("rv");
            d.Add("revision", rev);

            string pv = xhi.GetAttribute("pv");
            d.Add("version", pv);

            string ids = xhi.GetAttribute("id");
            string its = xhi.GetAttribute("it");

            string hname = xhi.GetAttribute("hn");
            if (hname == "")
                hname = "";
            d.Add("name", hname);

            DateTime installedDate;
            // An unparseable date falls back to DateTime.MinValue before the time offset is added.
            if (!DateTime.TryParse(ids, out installedDate))
                installedDate = new DateTime();

            DateTime installTime;
            if (!DateTime.TryParse(its, out installTime))
                installTime = DateTime.Today;

            // Combines the date part of id with the time of day of it. Parsing "14:44:45" gives
            // today at 14:44:45, so subtracting Today leaves 14:44:45. Example: id 19.7.2010 and
            // it 14:44:45 give 19.7.2010 14:44:45. A failed time parse gives Today, so the
            // offset is zero and the date part is kept as it is.
            d.Add("installedDate", installedDate.Add(installTime.Subtract(DateTime.Today)).ToString());

            return new InstalledInfo(d);
        }



        /// <summary>
        /// Returns null when the product has no registry key. The value named hotfixName, with null
        /// reading the key's default value, holds fields separated by '|': revision, last-save
        /// string and version, followed by install date and time when there are more than three
        /// parts.
        /// </summary>
        public static InstalledInfo LoadFromRegistry(string productCode, string hotfixName)
        {
            InstalledInfo retInfo = null;
            string keyName = string.Format(@"SOFTWARE\DIALOG MIS LTD.\Hotfix\{0}", productCode);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false))
            {
                if (key != null)
                {
                    var value = (string)key.GetValue(hotfixName);
                    var s = value.Split('|');

                    Dictionary<string, string> d = new Dictionary<string, string>();

                    // A null name is stored as "" so the result can serve as a dictionary key, as
                    // ProductInstalledInfos uses it.
                    if (hotfixName == null)
                        hotfixName = "";
                    d.Add("productCode", productCode);
                    d.Add("name", hotfixName);
                    d.Add("revision", s[0]);
                    d.Add("lastSaveDateString", s[1]);
                    d.Add("version", s[2]);
                    // Without stored date and time parts, a fixed fallback date is combined with
                    // the current time of day.
                    string strInstalledDate = new DateTime(2007,5,1).ToShortDateString();
                    string strInstaedTime = DateTime.Now.ToShortTimeString();
                    if (s.Length > 3)
                    {
                        strInstalledDate = s[3];
                        strInstaedTime = s[4];
                    }
                    DateTime id= DateTime.Parse(strInstalledDate);
                    DateTime it= DateTime.Parse(strInstaedTime);
                    // This is the same date-plus-time combination as in LoadFromDeployXmlElement:
                    // a time parsed on its own falls on today, so subtracting Today leaves only
                    // the time of day.
                    d.Add("installedDate", id.Add(it.Subtract(DateTime.Today)).ToString());
                    retInfo = new InstalledInfo(d);
                }
            }
            return retInfo;
        }
        private DateTime installedDate;
        private string lastSaveDateString;
        private string name;

        private string productCode;

        private string revision;
        private string version;

        /// <summary>
        /// The dictionary passed in is changed in place. An entry under a package's name is
        /// replaced only when the new last-save value is numerically larger, and values that do not
        /// parse count as 0. For example, installed 100 and new 200 replace the entry, while equal
        /// values keep the installed one. Names not yet present are added.
        /// </summary>
        public static void makeVirtualInstalledInfos(Dictionary<string, IInstalledInfoEx> installedPackages, ICollection<IInstallInfo> newPackages)
        {
            foreach (var package in newPackages )
            {
                IInstalledInfoEx iex = createVirtualInstalledInfo(package);
                if (installedPackages.ContainsKey(iex.Name))
                {
                    long insPackDate;
                    long.TryParse(installedPackages[iex.Name].LastSaveDateString, out insPackDate);
                    long lastSaveDateString;
                    long.TryParse(iex.LastSaveDateString, out lastSaveDateString);
                    if (insPackDate < lastSaveDateString)
                        installedPackages[iex.Name] = iex;

                }
                else
                    installedPackages[iex.Name] = iex;
            }
        }

        /// <summary>
        /// The install date is the current time, and a null name becomes "" so it can be used as a
        /// key.
        /// </summary>
        private static IInstalledInfoEx createVirtualInstalledInfo(IInstallInfo package)
        {
            Dictionary<string, string> d = new Dictionary<string, string>
            {
                {"lastSaveDateString", package.LastSaveDateString}
            };
            string name = package.Name == null ? "" : package.Name;
            d.Add("name", name);
            d.Add("revision", package.Revision);
            d.Add("productCode", package.ProductCode);
            d.Add("version", package.Version);
            d.Add("installedDate", DateTime.Now.ToString());
            return new InstalledInfo(d);
        }
    }
}
