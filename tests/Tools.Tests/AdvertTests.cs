using System;
using System.IO;
using VALVIVEX.Tools.ADEL;
using Xunit;

namespace Tools.Tests
{
    // The advert store's version and download through AdelComStarter, for the ADEL of the vendor's
    // server (id 3) whose distributor is the vendor-server stand-in.
    [Collection("vendor")]
    public class AdvertTests
    {
        private readonly VendorFixture vendor;

        public AdvertTests(VendorFixture vendor)
        {
            this.vendor = vendor;
        }

        [Fact]
        public void AdsAreEnabledByTheDistributedConfiguration()
        {
            // The ADEL configuration is a ZIP with one XML file, per customer (SAP id) or for all ("*").
            var zip = new MemoryStream();
            using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry("VALVIVEX_CIS_ADEL_CONFIG_20261110000000.xml").Open()))
                writer.Write("<adel><appSettings><customers>*</customers><general><mode>online</mode></general></appSettings>" +
                             "<appSettings><customers>4711</customers><general><mode>offline</mode></general></appSettings></adel>");
            vendor.Publish("ADEL_CONFIG", "20261110000000", zip.ToArray());
            string config = $"<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>{VendorFixture.Port}</serverport><aisType>PCDOKTOR</aisType></config>";
            var starter = new AdelComStarter();
            try
            {
                Assert.True(starter.GetEnabledStr($"<request>{config}<data><sapId>1234</sapId></data></request>", false));
                Assert.False(starter.GetEnabledStr($"<request>{config}<data><sapId>4711</sapId></data></request>", true));
                // Other systems than the two named are always enabled.
                Assert.True(starter.GetEnabledStr($"<request>{config.Replace("PCDOKTOR", "MEDICUS")}<data><sapId>4711</sapId></data></request>", false));
            }
            finally
            {
                starter.Dispose();
            }
        }

        [Fact]
        public void ServerSectionOfTheConfigurationSetsTheTimeout()
        {
            // The production ADEL (server id 1) as the configuration names it answers a click after
            // 6 s, within the 10 s the configuration gives it.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var slow = new System.Net.HttpListener();
            slow.Prefixes.Add($"http://127.0.0.1:{port}/adel/");
            slow.Start();
            new System.Threading.Thread(() =>
            {
                try
                {
                    var context = slow.GetContext();
                    System.Threading.Thread.Sleep(6000);
                    context.Response.Close();
                }
                catch (System.Net.HttpListenerException) { }
            }) { IsBackground = true }.Start();
            var zip = new MemoryStream();
            using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry("VALVIVEX_CIS_ADEL_CONFIG_20261110000000.xml").Open()))
                writer.Write("<adel><appSettings><customers>*</customers><general><mode>online</mode>" +
                             $"<server id=\"1\"><uri>http://127.0.0.1:{port}/</uri><port>{port}</port><timeout>10000</timeout><token>0</token></server></general></appSettings>" +
                             "<appSettings><customers>4711</customers><general><mode>offline</mode></general></appSettings></adel>");
            vendor.Publish("ADEL_CONFIG", "20261110000000", zip.ToArray());
            string config = $"<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>{VendorFixture.Port}</serverport><aisType>PCDOKTOR</aisType></config>";
            var starter = new AdelComStarter();
            try
            {
                Assert.True(starter.GetEnabledStr($"<request>{config}<data><sapId>1234</sapId></data></request>", false));
                Assert.True(starter.SendInformaceOKliknutiStr("<request><config><serverid>1</serverid><aistype>PCDOKTOR</aistype></config>" +
                    "<data><campaignId>K-7</campaignId><userId>u1</userId></data></request>"));
            }
            finally
            {
                starter.Dispose();
                slow.Close();
            }
        }

        [Fact]
        public void AdvertVersionAndDownload()
        {
            vendor.Publish("ADVERT", "20261201120000", "obsah databaze reklam");
            string config = $"<config><serverid>3</serverid><servername>127.0.0.1</servername><serverport>{VendorFixture.Port}</serverport><aistype>PCDOKTOR</aistype><token>t</token></config>";
            string folder = Path.Combine(Path.GetTempPath(), "advert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var starter = new AdelComStarter();
            try
            {
                string v = starter.AdvertVersionStr($"<request>{config}</request>");
                Assert.Equal("20261201120000", v);

                string uuid = starter.DownloadAdvertAsyncStr($"<request>{config}<data><path>{folder}</path><version>20261201120000</version></data></request>");
                string result = null;
                for (int i = 0; i < 100 && !starter.PickupMessageStr(uuid, out result); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.NotNull(result);
                Assert.Equal("obsah databaze reklam", File.ReadAllText(Path.Combine(folder, "advert.db3")));

                // The same download with the wait dialog of VALVIVEX.Tools.UI, closed when it ends.
                File.Delete(Path.Combine(folder, "advert.db3"));
                Assert.True(starter.DownloadAdvertWinStr($"<request>{config}<data><path>{folder}</path><version>20261201120000</version></data></request>", out string shown));
                Assert.Contains("<success>true</success>", shown);
                Assert.True(File.Exists(Path.Combine(folder, "advert.db3")));
            }
            finally
            {
                starter.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
