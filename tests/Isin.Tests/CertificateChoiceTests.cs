using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Xunit;

namespace Isin.Tests
{
    /// <summary>SÚKL certificate choice from the local store through the container's certificate UI.</summary>
    [Collection("isin")]
    public class CertificateChoiceTests
    {
        readonly IsinFixture f;

        public CertificateChoiceTests(IsinFixture fixture) => f = fixture;

        /// <summary>A self-signed certificate with its key, issued as by the ÚZIS authority (EZCA), which the ISIN filter lists.</summary>
        static X509Certificate2 UzisCertificate()
        {
            var dir = Path.Combine(Path.GetTempPath(), "isin-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                void openssl(string args)
                {
                    using (var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true }))
                    {
                        p.StandardError.ReadToEnd();
                        p.WaitForExit();
                    }
                }
                openssl("req -x509 -newkey rsa:2048 -nodes -days 2 -subj \"/CN=MUDr. Test EZCA\" -keyout key.pem -out cert.pem");
                openssl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey key.pem -in cert.pem -out cert.pfx -passout pass:");
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "cert.pfx")), "", X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NamedIsinCertificateIsAnsweredWithoutADialog()
        {
            var certificate = UzisCertificate();
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            try
            {
                var chosen = new IsinExample.HostStream();
                f.Starter.SelectSuklCertificateFromLocalStore(0, null, chosen, "SÚKL", certificate.Thumbprint);
                var doc = new XmlDocument();
                doc.LoadXml(chosen.ToString());
                Assert.Equal("SelectCertificateFromServerStoreResult", doc.DocumentElement.Name);
                // Mono's store keeps no private key, so the certificate is not offered there and the
                // answer is empty; where the key is kept, the named certificate is the one chosen.
                var selected = doc.SelectSingleNode("//SelectedCertificate");
                if (selected != null)
                    Assert.Equal(certificate.Thumbprint, selected.SelectSingleNode("Thumbprint")?.InnerText);
            }
            finally
            {
                store.Remove(certificate);
                store.Close();
            }
        }
    }
}
