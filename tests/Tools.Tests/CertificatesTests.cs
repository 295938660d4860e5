using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using valvivex.lib;
using valvivex.lib.Certificates;
using VALVIVEX.Tools.Certificates;
using Xunit;

namespace Tools.Tests
{
    // Certificates: tools, the repositories the factory creates (local, and the server's through the
    // vendor-server stand-in), the personal store, and the UI's choice.
    [Collection("vendor")]
    public class CertificatesTests
    {
        /// <summary>The connection data the host hands to the server repository.</summary>
        internal sealed class HostCore : ICertificateRepositoryFactoryCore
        {
            public string AisAuthUserId => "lekar";
            public Guid AisDbId => Guid.Empty;
            public int AisUserId => 1;
            public string ClientId => "pc-1";
            public string ClientVer => "1.0";
            public string CompName => "ORDINACE";
            public string G2ExtendedInfo => "";
            public string ServerName => "127.0.0.1";
            public string ServerPort => VendorFixture.Port.ToString();
        }

        [Fact]
        public void ServerRepositoryImportsAndLists()
        {
            var (pfx, der) = MakeCertificate("Server SUKL " + Guid.NewGuid().ToString("N").Substring(0, 8), "heslo");
            var repository = new ValvivexContainer().Resolve<ICertificateRepositoryFactory>().Create(0, new HostCore());
            var report = repository.ImportCertificate(pfx, "heslo");
            Assert.Equal("My", report.StoreName);
            string thumbprint = new X509Certificate2(der).Thumbprint;
            var listed = repository.LoadServerCertificates(new VALVIVEX.Tools.UI.Certificates.CertificateFormSettings());
            var mine = listed.Single(c => c.Thumbprint == thumbprint);
            Assert.True(mine.HasPrivateKey);
            Assert.Equal(thumbprint, ((ICertificateDescriptor2)mine).Certificate.Thumbprint);
        }

        /// <summary>A self-signed certificate with its key as PKCS#12 (openssl), and the certificate alone as DER.</summary>
        internal static (byte[] pfx, byte[] der) MakeCertificate(string subject, string password)
        {
            string dir = Path.Combine(Path.GetTempPath(), "cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Mono pads the key's numbers to full length and then loads no key whose private exponent or
                // CRT value starts with a 00 byte (its store lists the certificate without it): a new key while one is shorter.
                do Run($"genrsa -traditional -out \"{dir}/k.pem\" 2048");
                while (Regex.IsMatch(Run($"asn1parse -in \"{dir}/k.pem\""), "INTEGER +:(.{256})*.{7,255}$", RegexOptions.Multiline));
                Run($"req -x509 -key \"{dir}/k.pem\" -days 30 -subj \"/CN={subject}\" -out \"{dir}/c.pem\"");
                Run($"pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey \"{dir}/k.pem\" -in \"{dir}/c.pem\" -passout pass:{password} -out \"{dir}/c.pfx\"");
                Run($"x509 -in \"{dir}/c.pem\" -outform DER -out \"{dir}/c.cer\"");
                return (File.ReadAllBytes(Path.Combine(dir, "c.pfx")), File.ReadAllBytes(Path.Combine(dir, "c.cer")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static string Run(string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        [Fact]
        public void LocalRepositoryImportsListsAndTheStoreFindsAndRemoves()
        {
            var (pfx, der) = MakeCertificate("Lekar Test EZCA " + Guid.NewGuid().ToString("N").Substring(0, 8), "heslo");
            var factory = new ValvivexContainer().Resolve<ICertificateRepositoryFactory2>();
            var tools = new CertificateTools();
            Certificate certificate = tools.CertificateFromByteArray(der);
            Assert.Equal(der, tools.CertificateToByteArray(certificate));
            // A host hands the certificate in as a COM stream.
            Assert.Equal(certificate.Thumbprint, tools.LoadCertificateFromComStream(new VALVIVEX.Tools.Helpers.ComReadOnlyStream(der)).Thumbprint);
            var info = tools.CreateCertificateInfo(certificate.Issuer, certificate.SerialNumber);
            try
            {
                var report = factory.CreateLocalCertificateRepository(0, "UzisCertificate").ImportCertificate(pfx, "heslo");
                Assert.Equal(Environment.UserName, report.UserName);

                var listed = factory.CreateLocalCertificateRepository(0, "UzisCertificate").LoadServerCertificates(null);
                Assert.Single(listed, c => c.Thumbprint == certificate.Thumbprint);
                Assert.DoesNotContain(factory.CreateLocalCertificateRepository(0, "SuklPersonalQulifiedCertificate").LoadServerCertificates(null),
                    c => c.Thumbprint == certificate.Thumbprint);

                Assert.NotNull(tools.FindCertificateInPersonalStore(info));
                var ui = new ValvivexContainer().Resolve<IValvivexCertificateUI2>();
                var selector = ui.LoadCertificateSelector(ui.SaveCertificateSelector(new VALVIVEX.Tools.UI.Certificates.CertificateSelector { Thumbprint = certificate.Thumbprint }));
                // Mono's store keeps no private keys, so the choice lists certificates without one too.
                var settings = ui.CreateCertificateFormSettings();
                settings.ShowCertificatesWithoutPrivateKey = true;
                var chosen = ui.SelectCertificateFromRepository(IntPtr.Zero, settings, selector, factory.CreateLocalCertificateRepository(0, "UNDEFINED"), "Certifikát");
                Assert.Equal(certificate.Thumbprint, chosen.Thumbprint);
            }
            finally
            {
                tools.RemoveCertificateFromPersonalStore(info);
            }
            Assert.Null(tools.FindCertificateInPersonalStore(info));
        }
    }
}
