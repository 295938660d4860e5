/*
 * Collects the installed records for one product code, keyed by package name, with "" for the base
 * product. One constructor reads them from the registry; the other reads a deploy XML file and
 * falls back to a built-in default document. Both turn each entry into an InstalledInfo. ToXml
 * writes every record under a productInstalledInfos element through InstallInfoXml.ToXml.
 */
using System.Xml;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using Trace = System.Diagnostics.Trace;

namespace valvivex.update
{
    public class ProductInstalledInfos
    {
        public readonly string ProductCode;
        
        
        public readonly string DefaulPath = "C:\\\\Program Files\\\\Dialog MIS\\";
        public readonly string DefaultLastSaveDateString = "20100419133143";
        public readonly string DefaultRevision = "{DFF337A5-21C1-4A6A-BE87-1169A23A27A1}";
        public readonly string DefaultVersion="3.1.6.2594";


        /// <summary>
        /// Keyed by InstalledInfo.Name. It is filled with Add, so two entries with the same name
        /// make either constructor throw.
        /// </summary>
        private Dictionary<string, IInstalledInfoEx> infos = new Dictionary<string, IInstalledInfoEx>();

        public ProductInstalledInfos(string productCode)
        {
            ProductCode = productCode;
            string keyName = string.Format(@"SOFTWARE\DIALOG MIS LTD.\Hotfix\{0}", productCode);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false))
            {
                if (key != null)
                {
                    foreach (string hotfixName in key.GetValueNames())
                    {
                        string hn = hotfixName;
                        // The unnamed default registry value stands for the base product. Passing
                        // null makes GetValue read it, and LoadFromRegistry stores its name as "".
                        if (hn == "")
                            hn = null;
                        var info = InstalledInfo.LoadFromRegistry(productCode, hn);
                        infos.Add(info.Name, info);
                    }
                }
            }
        }

        public ProductInstalledInfos(string productCode, string deployXmlPath)
        {
            ProductCode = productCode;
            XmlDocument xmlDocument = new XmlDocument();
            string defaultDeployXml = string.Format("<deploy><product productCode=\"{0}\"><s td=\"{4}\" ls=\"{1}\" rv=\"{2}\" pc=\"{0}\" hn=\"\" pv=\"{3}\" id=\"19.7.2010\" it=\"14:44:45\"><c></c></s></product></deploy>",
                productCode, DefaultLastSaveDateString, DefaultRevision, DefaultVersion, DefaulPath);
            // The default document is used when no path is given, the file is missing or the file
            // is not valid XML. Other errors, such as access failures, still propagate.
            if (deployXmlPath == null || (!File.Exists(deployXmlPath)) || deployXmlPath == "")
                xmlDocument.LoadXml(defaultDeployXml);
            else
            {
                try
                {
                    xmlDocument.Load(deployXmlPath);
                }
                catch (XmlException ex)
                {
                    Trace.WriteLine(string.Format("Nepodařilo se načíst deploy {0} kvuli chybě {1}", deployXmlPath, ex.ToString()));
                    xmlDocument.LoadXml(defaultDeployXml);
                }
            }

            // slx selects every s entry with an hn attribute for this product; nx looks for the
            // one whose hn is empty, which is the base product.
            var slx = string.Format("/deploy/product[@productCode=\"{0}\"]/s[@hn]", productCode);
            var nx = string.Format("/deploy/product[@productCode=\"{0}\"]/s[@hn=\"\"]", productCode);
            var lrn = xmlDocument.SelectNodes(slx);
            var rn = xmlDocument.SelectSingleNode(nx);
            // When the base entry is missing, a default one is built and read. It is added only to
            // infos, not to the document, and any named entries found are still added under their
            // own names.
            if (lrn.Count == 0 || rn == null)
            {
                var s = xmlDocument.CreateElement("s");
                s.SetAttribute("pc", productCode);
                s.SetAttribute("ls", DefaultLastSaveDateString);
                s.SetAttribute("rv", DefaultRevision);
                s.SetAttribute("pv", DefaultVersion);
                s.SetAttribute("td", DefaulPath);
                s.SetAttribute("it", "14:44:45");
                s.SetAttribute("id", "19.7.2010");
                s.SetAttribute("hn", "");

                var i = InstalledInfo.LoadFromDeployXmlElement(s);
                infos.Add(i.Name, i);
            }
            foreach (XmlElement s in lrn)
            {
                var info = InstalledInfo.LoadFromDeployXmlElement(s);
                infos.Add(info.Name, info);
            }

        }

        public ICollection<IInstalledInfoEx> InstalledInfos
        {
            get { return infos.Values; }
        }

        /// <summary>
        /// This is a live view of the dictionary keys; the base product appears as "".
        /// </summary>
        public ICollection<string> Names
        {
            get { return infos.Keys; }
        }


        /// <summary>
        /// Throws KeyNotFoundException for an unknown name.
        /// </summary>
        public IInstalledInfo GetInstalledInfo(string name)
        {
            return infos[name];
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement productElement = doc.CreateElement("productInstalledInfos");
            productElement.SetAttribute("productCode", ProductCode);

            foreach (var info in infos.Values)
            {
                productElement.AppendChild(InstallInfoXml.ToXml(info, doc));
            }

            return productElement;
        }
    }
}
