/*
 * Gives the update tool its server access and path lookups. It builds the upgrade endpoint URL,
 * fetches the server's update XML through ServerModuleClientUpdate, and finds where a product's
 * deploy.xml lives. The amicus product is handled separately from products located through their
 * setup component.
 */
using System.IO;
using System.Xml;
using System.Diagnostics;
using valvivex.constants;
using Dialog.Win32;
using medicalnet.info;
using System.Windows.Forms;


namespace valvivex.update
{
    /// <summary>
    /// zapouzdruje z HfStatus prvni cast kodu - spojeni, získávání webPackages... (zaznam i o chybach zjistenych v upgrade.php)
    /// je nutny pro tool.updates 
    /// </summary>
    public class FetchData : IFetchData
    {
        /// <summary>
        /// The manifest argument does not affect the result. Only the host and port go into the
        /// fixed upgradelocal.php HTTPS address.
        /// </summary>
        public static string generateUpgradephpUrl(string servername, string serverPort, XmlElement manifest)
        {
            return string.Format("https://{0}:{1}/upgrade/upgradelocal.php", servername, serverPort);
        }

        public string GetDeployPath(string productCode)
        {
            return getDeployxmlPath(productCode);
        }

        public XmlElement GetUpdatePhp(string servername, string serverPort, string serial, string key)
        {
            // Forwards with a null manifest to the five-argument overload.
            return GetUpdatePhp(servername, serverPort, serial, key, null);
        }

        public XmlElement GetUpdatePhp(string servername, string serverPort, string serial, string key, XmlElement manifest)
        {
            // Returns only the root element of the document the web request produced.
            return ServerModuleClientUpdate.GetWebRequest(servername, serverPort, serial, key, manifest).DocumentElement;
        }

        private static string generateUpgradephpUrl(string servername, string serverPort)
        {
            return generateUpgradephpUrl(servername, serverPort, null);
        }

        static private string getDeployxmlPath(string prouductCode)
        {
            string deployxmlpath = null;

            // For the amicus product, deploy.xml sits next to the running executable. Other
            // products use the directory of their setup component.
            if (Constants.AMICUS_PRODUCTCODE == prouductCode)
            {
                string amicusInstallationPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                deployxmlpath = Path.Combine(amicusInstallationPath, "deploy.xml");
            }
            else
            {
                deployxmlpath = Path.Combine(UpgradeTool.GetSetupComponentDirectory(prouductCode, Constants.SETUP_COMPONENT_GUID), "deploy.xml");
            }

            return deployxmlpath;
        }

        /// <summary>
        /// refaktory z tetoSpecial.cs. načte xml přesunute do zvláštní metody aby bylo možne ji použít
        /// </summary>
        static private XmlDocument getUpgradephpXmlDocument(string serial, string key, string url)
        {
            // The raw response bytes are parsed as XML in memory, so a non-XML reply throws from
            // Load.
            byte[] data = WebPackages.rawWebRequest(url,serial,key);
            XmlDocument xmlResultDoc = new XmlDocument();
            using (MemoryStream mem = new MemoryStream(data))
            {
                xmlResultDoc.Load(mem);
            }
            return xmlResultDoc;
        }
    }
}
