using System;
using System.IO;
using VALVIVEX.Tools.ADEL;
using Xunit;

namespace Tools.Tests
{
    // J1: the advert store's version and download through AdelComStarter, for the ADEL of the vendor's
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
            }
            finally
            {
                starter.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
