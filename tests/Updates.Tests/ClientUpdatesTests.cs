using System;
using System.IO;
using System.Net;
using System.Xml;
using valvivex.update;
using Xunit;
using static Updates.Tests.Packages;

namespace Updates.Tests
{
    public class ClientUpdatesTests
    {
        [Fact]
        public void UpdatesFromShareFolderPickTheNewerFullInstallOfTheProduct()
        {
            string share = TempDir();
            string newer = Mxx(share, "pcd2.mxx", PCDOKTOR, "I", "20200101120000");
            Mxx(share, "old.mxx", PCDOKTOR, "I", "20090101120000");
            Mxx(share, "srv.mxx", CGMSERVER, "I", "20200101120000");
            var found = new UpgradeTool.Hfx2InstallStruct();

            bool result = new UpgradeTool().GetUpdatesFromApplicationServer(PCDOKTOR, Path.Combine(share, "none.xml"), share, null,
                "log.txt", "", "", "1", "0", null, false, false, found);

            Assert.True(result);
            Assert.Equal(1, found.Cnt);
            var hotfix = (XmlElement)found.Result.SelectSingleNode("hotfixInfo");
            Assert.Equal(newer, hotfix.GetAttribute("location"));
            Assert.Equal(PCDOKTOR, hotfix.GetAttribute("productCode"));
        }

        [Fact]
        public void ShareFolderWithNothingNewerGivesNoUpdates()
        {
            string share = TempDir();
            Mxx(share, "old.mxx", PCDOKTOR, "I", "20090101120000");
            var found = new UpgradeTool.Hfx2InstallStruct();

            Assert.False(new UpgradeTool().GetUpdatesFromApplicationServer(PCDOKTOR, Path.Combine(share, "deploy.xml"), share, null,
                "log.txt", "", "", "1", "0", null, false, false, found));
            Assert.Equal(0, found.Cnt);
        }

        [Fact]
        public void WebUpdatesSplitClientAndServerPartsOfTheLicence()
        {
            string folder = TempDir();
            string packages = Path.Combine(folder, "packages", "valvivex");
            Mxx(packages, "client.mxx", PCDOKTOR, "I", "20200101120000");
            Mxx(packages, "server.mxx", CGMSERVER, "I", "20200202120000");
            Mxx(packages, "medical.mxx", MEDICAL, "I", "20200303120000");
            string url;
            using (Server(folder, out url, "S123 K456 " + PCDOKTOR + "," + CGMSERVER))
            {
                XmlElement result = new UpgradeTool().GetXmlDocumentOfApplicablePackages(PCDOKTOR, "S123", "K456", null, null, null,
                    url + "upgrade/upgrade.php", "0");

                Assert.Equal(url + "packages/valvivex/client.mxx", ((XmlElement)result.SelectSingleNode("updateInfo/hotfixInfo")).GetAttribute("location"));
                XmlNodeList server = result.SelectNodes("ServerPartUpdates/updateInfo/hotfixInfo");
                Assert.Equal(1, server.Count); // medical-net is not licensed
                Assert.Equal(url + "packages/valvivex/server.mxx", ((XmlElement)server[0]).GetAttribute("location"));

                var refused = Assert.Throws<WebException>(() => new UpgradeTool().GetXmlDocumentOfApplicablePackages(PCDOKTOR, "S123", "wrong",
                    null, null, null, url + "upgrade/upgrade.php", "0"));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
            }
        }
    }
}
