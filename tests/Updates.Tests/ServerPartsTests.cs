using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using valvivex.lib;
using valvivex.update;
using Xunit;
using static Updates.Tests.Packages;

namespace Updates.Tests
{
    public class ServerPartsTests
    {
        private static XmlDocument UpdateList(string url, string serial, string key)
        {
            var doc = new XmlDocument();
            doc.LoadXml(Encoding.UTF8.GetString(WebPackages.rawWebRequest(url + "upgrade/upgrade.php", serial, key)));
            return doc;
        }

        [Fact]
        public void MedicalNetUpgradeStopsAtTheLicenceOfTheInstallation()
        {
            // The medical-net upgrade runs behind the installation's medical-net licence; without
            // one it is refused, and the job is tried up to that gate.
            string server = TempDir(), client = TempDir();
            InstallProducts(CGMSERVER, server, CGMCLIENT, client);

            var upgrade = new ValvivexContainer().Resolve<IMedicalNetUpgrade>();

            Assert.False(upgrade.CanApplyUpgrade());
        }

        [Fact]
        public void MedicalNetIsActiveOnlyWhenTheLicencesMailboxIsAParticipant()
        {
            string server = TempDir(), client = TempDir();
            InstallProducts(CGMSERVER, server, CGMCLIENT, client);
            string medicalNet = Path.Combine(server, "data", "medical-net");
            Directory.CreateDirectory(Path.Combine(medicalNet, "License"));
            Directory.CreateDirectory(Path.Combine(medicalNet, "workingdata"));
            File.WriteAllText(Path.Combine(medicalNet, "License", "license.xml"), "<MedicalNet><InstallationId>box1.inst</InstallationId></MedicalNet>");
            string participants = Path.Combine(medicalNet, "workingdata", "ParticipantDirectory.xml");
            var upgrade = new ValvivexContainer().Resolve<IMedicalNetUpgrade>();

            File.WriteAllText(participants, "<Participants><Participant><MailAddress>box2@mn</MailAddress></Participant></Participants>");
            Assert.False(upgrade.CanApplyUpgrade());

            File.WriteAllText(participants, "<Participants><Participant><MailAddress>box1@mn</MailAddress></Participant></Participants>");
            Assert.True(upgrade.CanApplyUpgrade());
        }

        [Fact]
        public void ServerModuleClientHotfixIsFoundAmongTheServersLocalPackages()
        {
            string server = TempDir(), client = TempDir(), folder = TempDir();
            InstallProducts(CGMSERVER, server, PCDOKTOR, client);
            string listed = Path.Combine(folder, "packages", "valvivex");
            string modfix = Mxx(listed, "modfix.mxx", PCDOKTOR, "H", "20200101120000", "modfix");
            Mxx(listed, "otherfix.mxx", PCDOKTOR, "H", "20200101120000", "otherfix");
            // The server keeps the client packages of its modules under package/client/<module>.
            string module = Path.Combine(server, "data", "web", "package", "client", "mod1");
            Directory.CreateDirectory(module);
            File.Copy(modfix, Path.Combine(module, "modfix.valvivex.mxx"));
            string url;
            XmlDocument local;
            using (Server(folder, out url, "S9 K9 " + PCDOKTOR))
                local = UpdateList(url, "S9", "K9");
            // The server core's local list (upgradelocal.php) points the packages it holds at itself.
            new SynchroniseUpdates.locationUpdatesXmlUpdater(Path.Combine(server, "data", "web", "package")).ModiFyLocation(local);

            var update = new ValvivexContainer().Resolve<IServerModuleClientUpdate2>();
            XmlElement needed = update.IsUpdateHotfixNeeded(PCDOKTOR, new[] { "modfix", "otherfix" }, true, (XmlElement)local.DocumentElement.CloneNode(true), "ClientServerModule");

            XmlNodeList hotfixes = needed.SelectNodes("hotfixInfo");
            Assert.Equal(1, hotfixes.Count);
            Assert.Equal("modfix", ((XmlElement)hotfixes[0]).GetAttribute("name"));
            Assert.EndsWith(":12343/package/client/mod1/modfix.valvivex.mxx", ((XmlElement)hotfixes[0]).GetAttribute("location"));
            Assert.Null(update.IsUpdateHotfixNeeded(PCDOKTOR, new[] { "otherfix" }, true, local.DocumentElement, "ClientServerModule"));
        }

        [Fact]
        public void ServerUpdatesFromTheContainerKeepOnlyServerProductsOldestFirst()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<hotfixInfoCollection>" +
                Hotfix(MEDICAL, "20200303000000", "http://u/p/m.mxx") + Hotfix(PCDOKTOR, "20200101000000", "http://u/p/c.mxx") +
                Hotfix(CGMSERVER, "20200202000000", "http://u/p/s.mxx") + "</hotfixInfoCollection>");
            var factory = new ValvivexContainer().Resolve<ServerUpdates.IServerUpdatesFactory>();

            XmlElement parts = factory.CreateServerUpdates(doc).GetServerUpdates();

            XmlNodeList locations = parts.SelectNodes("updateInfo/hotfixInfo/@location");
            Assert.Equal(2, locations.Count);
            Assert.Equal("http://u/p/s.mxx", locations[0].Value);
            Assert.Equal("http://u/p/m.mxx", locations[1].Value);

            doc.LoadXml("<hotfixInfoCollection>" + Hotfix(PCDOKTOR, "20200101000000", "http://u/p/c.mxx") + "</hotfixInfoCollection>");
            Assert.Null(factory.CreateServerUpdates(doc).GetServerUpdates());
        }

        private static string Hotfix(string productCode, string lastSave, string location)
        {
            return string.Format("<hotfixInfo><summaryInfo><productCode>{0}</productCode><installType>I</installType>" +
                "<lastSaveDateString>{1}</lastSaveDateString><revision>{{R{1}}}</revision><productVersion>1.0</productVersion></summaryInfo>" +
                "<hotfixFullFileName>{2}</hotfixFullFileName><hotfixSize>10</hotfixSize></hotfixInfo>", productCode, lastSave, location);
        }

        [Theory]
        [InlineData("2014.03.13.0917.0005", "2014.03.13.0917.0005", 0)]
        [InlineData("2014.03.13.0917.0010", "2014.03.13.0917.0009", 1)]
        [InlineData("2014.3", "2014.03.0", 0)]
        [InlineData(null, "1.0", -1)]
        [InlineData("1.0", "", 1)]
        public void VersionsCompareByNumericParts(string v1, string v2, int sign)
        {
            Assert.Equal(sign, System.Math.Sign(VersionComparer.compareVersion(v1, v2)));
        }
    }
}
