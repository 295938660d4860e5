/*
 * Prepares the valvivex client update information for medicalnet and answers its identity queries.
 * GetMedicalNetUpgradeXml combines two results into one updateProductInfo element. One comes from
 * ServerUpdates, working on a copy of the web XML reduced to medical hotfixes. The other comes
 * from UpgradeTool's applicable-build search against the client's deploy.xml. Tracing is
 * controlled by BooleanSwitch instances that default to enabled. Entry and exit log lines are
 * marked with + and - and carry a sortable timestamp.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;


using medicalnet.info;

using valvivex.constants;
using Dialog.Win32;
using System.Text;
using ServerUpdates;
namespace valvivex.update
{
    /// <summary>
    /// Pomocná trida pro valvivexClient update. pouzit v updatetoolu.
    /// </summary>
    public class MedicalNetUpgrade : IMedicalNetUpgrade
    {
        /// <summary>
        /// switch pro debugovani rozhrani
        /// </summary>
        static BooleanSwitch ssIntf = new BooleanSwitch(typeof(MedicalNetUpgrade).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(MedicalNetUpgrade).ToString(), "1");
        /// <summary>
        /// This switch also defaults to "1", enabled, unless configuration overrides it.
        /// </summary>
        static BooleanSwitch ssIntfData = new BooleanSwitch(typeof(MedicalNetUpgrade).Name.ToLowerInvariant() + "Data", "Protokoluje DATA rozhranni " + typeof(MedicalNetUpgrade).ToString(), "1");

        public bool CanApplyUpgrade()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+CanApplyUpgrade|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            // Whether an upgrade can be applied depends only on MedicalNetInfo.isActive.
            bool canUpgrade = MedicalNetInfo.isActive();
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-CanApplyUpgrade|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), canUpgrade));
            return canUpgrade;
        }

        /// <summary>
        /// Pokud jsou u valvivex.client nějaké hotfixy, vrátí jejich XML pro medicalnet. Nebo když je nový build, vrací jeho XML
        /// </summary>
        /// <returns>XML document s informacemi o novych hotfixech od valvivex. Mozna bude treba sparsovat a pouzit s upgradelocal. Nebo vraci nejvyssi build</returns>
        public XmlElement GetMedicalNetUpgradeXml(XmlElement webXml)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetMedicalNetUpgradeXml|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            // Filtering runs on a clone so that the caller's webXml keeps every hotfix. The
            // unfiltered original is still needed for the build search below.
            XmlNode inputWebXml = webXml.Clone();
            prepareInputWebXmlForMedicalnet((XmlElement)inputWebXml);
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetMedicalNetUpgradeXml|{1}|webxml {2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), webXml));

            XmlDocument xmlDoc = new XmlDocument();
            // ServerUpdates takes a whole XmlDocument, so the filtered clone is imported as the
            // root of a new document.
            xmlDoc.AppendChild(xmlDoc.ImportNode(inputWebXml, true));

            global::ServerUpdates.ServerUpdates serverUpdates = new global::ServerUpdates.ServerUpdates(xmlDoc);
            XmlElement hotfixXml = serverUpdates.GetServerUpdates();

            // The build search takes the client deploy.xml, which is found through MSI when the
            // client is installed and otherwise through the server root directory.
            string deployPath = getCgmclientDeployPath();
            XmlDocument webXmlDocument = new XmlDocument();
            webXmlDocument.AppendChild(webXmlDocument.ImportNode(webXml, true));
            UpgradeTool upgradeTool = new UpgradeTool();
            XmlElement buildXml = upgradeTool.GetXmlDocumentOfApplicablePackages(Constants.CGMCLIENT_PRODUCTCODE, deployPath, webXmlDocument, null,"1", null, false);

            // The result is created in webXmlDocument. When both results are null it comes back as
            // an empty updateProductInfo element, not null. Otherwise the hotfix part comes before
            // the build part.
            XmlElement upgradeXml = webXmlDocument.CreateElement("updateProductInfo");
            if (hotfixXml != null || buildXml != null)
            {
                if (hotfixXml != null)
                {
                    // Nodes from the ServerUpdates and UpgradeTool results must be imported into
                    // webXmlDocument before they can be appended to an element owned by that document.
                    upgradeXml.AppendChild(webXmlDocument.ImportNode(hotfixXml, true));
                }
                if (buildXml != null)
                {
                    upgradeXml.AppendChild(webXmlDocument.ImportNode(buildXml, true));
                }
            }

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetMedicalNetUpgradeXml|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), upgradeXml.OuterXml));

            return upgradeXml;
        }

        public string GetPassword()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetPassword|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetPassword|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            return "00000";
        }

        public string GetUserId()
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+GetUserId|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));

            // The mailbox read from the licence is lowercased, and a null mailbox is returned as
            // null.
            string userId = MedicalNetInfo.GetMailbox(MedicalNetInfo.GetLicencePath());
            if (userId != null)
            {
                userId = userId.ToLower();
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-GetUserId|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), userId));

            return userId;
        }

        public bool InstallUpgrade(XmlElement upgradeXml)
        {
            
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-InstallUpgrade|{1}", ssIntf.DisplayName, DateTime.Now.ToString("s")));
            bool installed = false;
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-InstallUpgrade|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), installed));
            return installed;
        }

        #region pomocne metody

        private string getCgmclientDeployPath()
        {
            string setupDir = null;
            // The MSI product state decides the source of the directory, so an uninstalled client
            // falls back to the server root path.
            if (isInstallValvivexClient())
            {
                setupDir = getValvivexClientDir();
            }
            else
            {
                setupDir = ServerUpdates.ServerUpdates.getServerRootDirPath();

            }

            string clientDeployPath = Path.Combine(setupDir, "deploy.xml");

            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+getCgmclientDeployPath|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), clientDeployPath));

            return clientDeployPath;
        }

        private string getValvivexClientDir()
        {
            StringBuilder sbPath = new StringBuilder(4096);
            int capacity = sbPath.Capacity;
            // capacity is passed by reference so MSI can read the buffer size and report the
            // needed length. Any nonzero return code ends in an InvalidOperationException instead
            // of returning a path.
            uint ret = Dialog.Win32.Msi.MsiGetProductInfo(Constants.CGMCLIENT_PRODUCTCODE, "InstallLocation", sbPath, ref capacity);
            if (ret != 0)
            {
                throw new InvalidOperationException("nepodarilo se vyzvednout cestu, kde je nainstalovany valvivex.klient");
            }
            return sbPath.ToString();
        }

        private bool isInstallValvivexClient()
        {
            bool isInstallValvivexClient = false;

            Dialog.Win32.Msi.INSTALLSTATE valvivexClientIsInstalled = (Dialog.Win32.Msi.INSTALLSTATE)Dialog.Win32.Msi.MsiQueryProductState(Constants.CGMCLIENT_PRODUCTCODE);
            // Only the local and default install states count as installed. Any other state, such
            // as absent or advertised, is treated as not installed.
            if (valvivexClientIsInstalled == Dialog.Win32.Msi.INSTALLSTATE.INSTALLSTATE_LOCAL || valvivexClientIsInstalled == Dialog.Win32.Msi.INSTALLSTATE.INSTALLSTATE_DEFAULT)
            {
                isInstallValvivexClient = true;
            }

            return isInstallValvivexClient;
        }

        /// <summary>
        /// odstani buildy a zanecha jen hotfixy valvivex.clienta
        /// </summary>
        /// <param name="webXml"></param>
        private void prepareInputWebXmlForMedicalnet(XmlElement webXml)
        {
            // Only direct hotfixInfo children are touched. Under XPath node-set comparison, a
            // hotfix is removed when some productCode differs from the medical code, so hotfixes
            // without a productCode stay, as do other child elements.
            foreach (XmlNode hotfix in webXml.SelectNodes(string.Format("hotfixInfo[summaryInfo/productCode!=\"{0}\"]", Constants.MEDICAL_PRODUCTCODE)))
            {
                webXml.RemoveChild(hotfix);
            }
        }
        #endregion
    }
}
