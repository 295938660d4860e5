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
        public void InstallUpdatesStartsTheProductSetupWithThePackagesInOrder()
        {
            string share = TempDir(), product = TempDir();
            string full = Mxx(share, "pcd2.mxx", PCDOKTOR, "I", "20200101120000");
            InstallProducts(PCDOKTOR, product);
            // setup.exe is the Windows installer: here a script that records how it was started.
            string args = Path.Combine(product, "args.txt");
            File.WriteAllText(Path.Combine(product, "setup.exe"), "#!/bin/sh\necho \"$@\" > \"" + args + "\"\n");
            File.WriteAllText(Path.Combine(product, "setup.0001.dll"), "");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(product, "setup.exe") + "\"").WaitForExit();
            var found = new UpgradeTool.Hfx2InstallStruct();
            var tool = new UpgradeTool();
            tool.GetUpdatesFromApplicationServer(PCDOKTOR, Path.Combine(share, "deploy.xml"), share, null, "install.log", "", "", "1", "0", null, false, false, found);

            tool.InstallUpdates(found.Result);

            Assert.NotEqual("", found.Result.GetAttribute("pidstring"));
            for (int i = 0; i < 50 && !File.Exists(args); i++) System.Threading.Thread.Sleep(100);
            string started = File.ReadAllText(args);
            Assert.Contains("-d " + System.Diagnostics.Process.GetCurrentProcess().Id, started);
            Assert.Contains("-l install.log", started);
            Assert.Contains("-g 1 -y " + full, started);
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
