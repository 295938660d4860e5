/*
 * Picks the newest package named brevir out of the offered list, takes every brevir entry out of
 * that list, and records the chosen one's revision, version and last save date locally. The local
 * record goes both into deploy.xml and into a registry value under the product's Hotfix key.
 * HackBrevir does the selection and then calls the deploy.xml writer and the registry writer in
 * that order. Every method catches its own exceptions and writes them to Trace, so a failure is
 * only logged and never reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dialog.Win32;
using medicalnet.info;

namespace valvivex.update
{
    /// <summary>
    /// Pouziva se pro zmeneny kanal z rx_old na rx_new. Protoze brevir by se tim nezaktualizoval zobrazil by se v update.tool sice starsi brevir,
    /// ale po zavolani WriteBrevirInfoToDeployXml by se hodil zalohovany brevir ze stredy a tim by se i vratil na tu verzi co by byla ve stredisku...
    /// </summary>
    public class BrevirHackCache
    {
        /// <summary>
        /// Keeps the brevir entry with the largest numeric LastSaveDateString, matching the name
        /// case-insensitively, and removes every brevir entry from availablePackages in place. If
        /// none is found, nothing is written. An exception partway through the loop leaves some
        /// entries removed and skips both writes.
        /// </summary>
        public void HackBrevir(string productCode, ref ICollection<IInstallInfo> availablePackages)
        {
            try
            {
                IInstallInfo cachedBrevir = null;
                // The loop walks a snapshot array because it removes items from availablePackages,
                // and removing from a collection while enumerating it would throw.
                IInstallInfo[] listOfPackages = new IInstallInfo[availablePackages.Count];
                availablePackages.CopyTo(listOfPackages, 0);

                long lastSaveDateCached = 0;
                for (int i = 0; i != listOfPackages.Length; i++)
                {
                    IInstallInfo package = listOfPackages[i];
                    if (package.Name.ToLower() == "brevir")
                    {
                        if (cachedBrevir == null)
                        {
                            cachedBrevir = package;
                            // TryParse leaves 0 when the string is not a number, so an unparsable
                            // entry only wins if no other brevir entry parses to a value above 0.
                            long.TryParse(package.LastSaveDateString, out lastSaveDateCached);
                        }

                        long lastSaveDateCurrent;
                        long.TryParse(package.LastSaveDateString, out lastSaveDateCurrent);
                        // The dates are yyyyMMddHHmmss digit strings, so numeric order is time
                        // order. For example, entries parsing to 100 and then 200 keep the second
                        // one. The first match is compared with itself here and so changes
                        // nothing.
                        if (lastSaveDateCached < lastSaveDateCurrent)
                        {
                            cachedBrevir = package;
                            lastSaveDateCached = lastSaveDateCurrent;
                        }

                        availablePackages.Remove(package);
                    }
                }
                if (cachedBrevir != null)
                {
                    WriteBrevirInfoToDeployXml(cachedBrevir);
                    WriteBrevirInfoToRegister(cachedBrevir);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        public bool IsMiscentral(string productCode, string networkDirectoryPath)
        {
            return false;
        }

        /// <summary>
        /// Works on a relative "deploy.xml", resolved against the process working directory, and
        /// does nothing when that file is missing. A malformed ls or LastSaveDateString makes
        /// ParseExact throw, which the catch logs.
        /// </summary>
        private void WriteBrevirInfoToDeployXml(IInstallInfo brevirInfo)
        {
            try
            {
                System.Xml.XmlDocument deployDocument = new System.Xml.XmlDocument();
                if (System.IO.File.Exists("deploy.xml"))
                {
                    deployDocument.Load("deploy.xml");

                    // Looks for an s element for this product whose hn equals the package name; pc
                    // and productCode both take ProductCode.
                    string xpath = string.Format("deploy/product[@productCode=\"{0}\"]/s[@pc=\"{0}\" and @hn=\"{1}\"]", brevirInfo.ProductCode, brevirInfo.Name);
                    System.Xml.XmlNode installInfoNode = deployDocument.SelectSingleNode(xpath);
                    if (installInfoNode != null)
                    {
                        System.Xml.XmlElement installInfoElement = (System.Xml.XmlElement)installInfoNode;
                        DateTime lastSaveDateLocal = System.DateTime.ParseExact(installInfoElement.GetAttribute("ls"), "yyyyMMddHHmmss", null);
                        DateTime lastSaveDateFromBrevirInfo = System.DateTime.ParseExact(brevirInfo.LastSaveDateString, "yyyyMMddHHmmss", null);
                        // Only a strictly newer incoming date rewrites ls. An equal or older date
                        // leaves the file unsaved.
                        if (lastSaveDateLocal.CompareTo(lastSaveDateFromBrevirInfo) < 0)
                        {
                            installInfoElement.SetAttribute("ls", brevirInfo.LastSaveDateString);
                            deployDocument.Save("deploy.xml");
                        }
                    }
                    else
                    {
                        // With no named entry, the td value is copied from the s element of the
                        // same product whose hn is empty. If that element is absent, the cast
                        // result is null and the resulting exception is logged instead of adding
                        // anything.
                        xpath = string.Format("deploy/product[@productCode=\"{0}\"]/s[@pc=\"{0}\" and @hn=\"\"]", brevirInfo.ProductCode, brevirInfo.Name);
                        string td = ((System.Xml.XmlElement)(deployDocument.SelectSingleNode(xpath))).GetAttribute("td");

                        System.Xml.XmlElement installInfoElement = deployDocument.CreateElement("s");
                        installInfoElement.SetAttribute("td", td);
                        installInfoElement.SetAttribute("ls", brevirInfo.LastSaveDateString);
                        installInfoElement.SetAttribute("pc", brevirInfo.ProductCode);
                        installInfoElement.SetAttribute("hn", brevirInfo.Name);
                        installInfoElement.SetAttribute("rv", brevirInfo.Revision);
                        installInfoElement.SetAttribute("pv", brevirInfo.Version);
                        // The install time and date use the current culture's long-time and
                        // short-date formats.
                        installInfoElement.SetAttribute("it", System.DateTime.Now.ToLongTimeString());
                        installInfoElement.SetAttribute("id", System.DateTime.Now.ToShortDateString());

                        string pathToProductNode = string.Format("deploy/product[@productCode=\"{0}\"]", brevirInfo.ProductCode);
                        System.Xml.XmlNode productNode = deployDocument.SelectSingleNode(pathToProductNode);

                        System.Xml.XmlElement headerNode = deployDocument.CreateElement("c");
                        installInfoElement.AppendChild(headerNode);
                        productNode.AppendChild(installInfoElement);
                        
                        deployDocument.Save("deploy.xml");
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }

        private void WriteBrevirInfoToRegister(IInstallInfo brevirInfo)
        {
            try
            {
                // Opens the key under LocalMachine for writing. It never creates the key or the
                // value, so a missing key or value means nothing is written.
                using (Microsoft.Win32.RegistryKey valvivexSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Sample Vendor\\Hotfix\\" + brevirInfo.ProductCode, true))
                {
                    if (valvivexSubKey != null)
                    {
                        if (valvivexSubKey.GetValue(brevirInfo.Name) != null)
                        {
                            // The stored value is pipe-separated as
                            // revision|lastSave|version|date|time, which matches the string
                            // written below, so field 1 is the last save date.
                            string revisionLocal = ((string)valvivexSubKey.GetValue(brevirInfo.Name)).Split('|')[1];
                            DateTime lastSaveDateLocal = System.DateTime.ParseExact(revisionLocal, "yyyyMMddHHmmss", null);
                            DateTime lastSaveDateFromBrevirInfo = System.DateTime.ParseExact(brevirInfo.LastSaveDateString, "yyyyMMddHHmmss", null);
                            if (lastSaveDateLocal.CompareTo(lastSaveDateFromBrevirInfo) < 0)
                            {
                                string value = string.Format("{0}|{1}|{2}|{3}|{4}", brevirInfo.Revision, brevirInfo.LastSaveDateString, brevirInfo.Version, System.DateTime.Now.ToShortDateString(), System.DateTime.Now.ToLongTimeString());
                                valvivexSubKey.SetValue(brevirInfo.Name, value);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.ToString());
            }
        }
    }
}
