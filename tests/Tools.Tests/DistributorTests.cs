using System;
using System.IO;
using System.Threading;
using valvivex.lib;
using valvivex.lib.cgmserver;
using VALVIVEX.Tools.Distributor;
using Xunit;

namespace Tools.Tests
{
    // Downloads through DistributorComStarter and the server invoker, against the vendor-server stand-in.
    [Collection("vendor")]
    public class DistributorTests
    {
        private readonly VendorFixture vendor;

        public DistributorTests(VendorFixture vendor)
        {
            this.vendor = vendor;
        }

        [Fact]
        public void DistributorListsAndDownloadsVersions()
        {
            vendor.Publish("CISFVY", "20260101000000", "stara");
            vendor.Publish("CISFVY", "20261201000000", "nova");
            string target = Path.Combine(Path.GetTempPath(), "dist-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(target);
            using (var starter = new DistributorComStarter())
            {
                try
                {
                    starter.InitStr(VendorFixture.DistributorConfig);
                    starter.VersionListStr("SHARED", out string versions);
                    Assert.Contains("<code>CISFVY</code>", versions);
                    Assert.Contains("<version>20261201000000</version>", versions);

                    bool got = starter.DownloadFile("CISFVY", "20260101000000", Path.Combine(target, "a.dat"));
                    Assert.True(got);
                    Assert.Equal("stara", File.ReadAllText(Path.Combine(target, "a.dat")));

                    var done = new ManualResetEventSlim();
                    string completed = null;
                    starter.OnDownloadComplete += (s, e) => { completed = e.FileName; done.Set(); };
                    starter.OnDownloadFailed += (s, e) => done.Set();
                    starter.DownloadFileAsync("CISFVY", "20261201000000", Path.Combine(target, "b.dat"));
                    Assert.True(done.Wait(10000));
                    Assert.Equal("nova", File.ReadAllText(completed));

                    Assert.False(starter.DownloadFile("CISFVY", "19990101000000", Path.Combine(target, "c.dat")));
                    Assert.NotNull(starter.LastException);
                }
                finally
                {
                    Directory.Delete(target, true);
                }
            }
        }

        [Fact]
        public void DistributorRefusesWorkBeforeItsServerIsKnown()
        {
            using (var starter = new DistributorComStarter())
            {
                // An unknown server id gives no contract, so downloads fail and say why.
                starter.InitStr("<config><serverid>42</serverid></config>");
                Assert.False(starter.DownloadFile("CISFVY", "20260101000000", Path.GetTempFileName()));
                Assert.NotNull(starter.LastException);
            }
        }

        [Fact]
        public void ServerInvokerInvokesAndDownloads()
        {
            vendor.Publish("ADEL_CONFIG", "20261101000000", "<config/>");
            // The connection data as a host hands it in (no request method of its own).
            var factory = new ValvivexContainer().Resolve<ICgmserverInvokerFactory>();
            var invoker = factory.CreateCgmserverInvoker(0, new CertificatesTests.HostCore());
            Assert.Contains("20261101000000", invoker.Invoke(0, "/distributor/", "version-cached-info?code=ADEL_CONFIG", (string)null));

            string file = Path.GetTempFileName();
            try
            {
                ((ICgmserverDavInvoker)invoker).DownloadFile(0, "/distributor/", "version?code=ADEL_CONFIG&version=20261101000000", file);
                Assert.Equal("<config/>", File.ReadAllText(file));
                ((ICgmserverDavInvoker)invoker).DeleteFile(0, "/distributor/", "version?code=ADEL_CONFIG&version=20261101000000");
                Assert.False(File.Exists(Path.Combine(vendor.Data, "distributor", "ADEL_CONFIG", "20261101000000")));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.ThrowsAny<Exception>(() => invoker.Invoke(0, "/distributor/", "version-cached-info?code=NIC", (string)null));
        }

        /// <summary>The connection data of a host whose server wants the user's SSL certificate.</summary>
        private sealed class CertificateCore : ICgmserverInvokerCore, ICgmserverInvokerExtendedCore5
        {
            public string AisAuthUserId => "lekar";
            public Guid AisDbId => Guid.Empty;
            public int AisUserId => 1;
            public string ClientId => "pc-1";
            public string ClientVer => "1.0";
            public string CompName => "ORDINACE";
            public string G2ExtendedInfo => "";
            // Named localhost: no connection that other tests left open to 127.0.0.1 is taken
            // over without a handshake.
            public string ServerName => "localhost";
            public string ServerPort => VendorFixture.Port.ToString();
            public System.Security.Cryptography.X509Certificates.X509Certificate2 SslCertificate { get; set; }
        }

        [Fact]
        public void ServerInvokerPresentsTheClientCertificateWithABody()
        {
            // A path on the stand-in's port that answers only a client that presented a certificate.
            var listener = new System.Net.HttpListener();
            listener.Prefixes.Add($"https://localhost:{VendorFixture.Port}/klient/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    var context = listener.GetContext();
                    new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = context.Request.GetClientCertificate() != null ? 200 : 403;
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write("{\"ok\":true}");
                }
                catch (System.Net.HttpListenerException) { }
            }) { IsBackground = true }.Start();
            try
            {
                var (pfx, _) = CertificatesTests.MakeCertificate("MUDr. Klient", "heslo");
                var core = new CertificateCore { SslCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(pfx, "heslo") };
                var invoker = new ValvivexContainer().Resolve<ICgmserverInvokerFactory>().CreateCgmserverInvoker(0, core);
                Assert.Equal("{\"ok\":true}", invoker.Invoke(0, "/klient/", "podpis", "{\"dokument\":1}"));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
