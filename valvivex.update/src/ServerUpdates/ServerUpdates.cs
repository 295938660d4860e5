using System;
using System.Collections.Generic;
using System.Xml;
using valvivex.constants;
using valvivex.update;

namespace ServerUpdates
{
    /// <summary>
    /// Reads the server parts (packages of the server, the medical network and the communication
    /// server) out of a web update document (hotfixInfoCollection).
    /// </summary>
    public class ServerUpdates : IServerUpdates
    {
        private static readonly string[] SERVER_PRODUCTCODES =
        {
            Constants.CGMSERVER_PRODUCTCODE, Constants.MEDICAL_PRODUCTCODE, Constants.ECOMMUNICATIONSERVER_PRODUCTCODE
        };

        private readonly XmlDocument webXml;

        public ServerUpdates(XmlDocument webXml)
        {
            if (webXml == null) throw new ArgumentNullException("webXml");
            this.webXml = webXml;
        }

        /// <summary>
        /// Installation folder of the server, where its deploy.xml and data live.
        /// </summary>
        public static string getServerRootDirPath()
        {
            return new ixberen.ValvivexServerConfig().ResolveValvivexServerRootDir();
        }

        /// <summary>
        /// Server parts are installed on the server only.
        /// </summary>
        public bool CanApplyServerUpdates()
        {
            return Computer.amIServer();
        }

        /// <summary>
        /// Returns ServerPartUpdates with one updateInfo per server package (oldest first), each
        /// holding its hotfixInfo; null when the document has none.
        /// </summary>
        public XmlElement GetServerUpdates()
        {
            var packages = new List<WebHotfixInfo>();
            foreach (XmlElement hotfixInfo in webXml.SelectNodes("/hotfixInfoCollection/hotfixInfo"))
            {
                XmlNode productCode = hotfixInfo.SelectSingleNode("summaryInfo/productCode/text()");
                if (productCode != null && Array.IndexOf(SERVER_PRODUCTCODES, productCode.Value.ToUpperInvariant()) >= 0)
                    packages.Add(new WebHotfixInfo(hotfixInfo));
            }
            if (packages.Count == 0)
                return null;

            packages.Sort((x, y) => string.CompareOrdinal(x.LastSaveDateString, y.LastSaveDateString));
            var doc = new XmlDocument();
            XmlElement result = doc.CreateElement("ServerPartUpdates");
            doc.AppendChild(result);
            int order = 0;
            foreach (WebHotfixInfo package in packages)
            {
                XmlElement updateInfo = doc.CreateElement("updateInfo");
                XmlElement hotfixInfo = InstallInfoXml.ToXml(package, doc);
                hotfixInfo.SetAttribute("order", (order++).ToString());
                updateInfo.AppendChild(hotfixInfo);
                result.AppendChild(updateInfo);
            }
            return result;
        }
    }
}
