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

        /// <summary>
        /// A self-signed certificate issued as by the ÚZIS authority (EZCA), which the ISIN filter lists, put with
        /// its private key into the personal store (this run's, see IsinFixture) as certmgr imports a PFX.
        /// </summary>
        static X509Certificate2 UzisCertificateInPersonalStore()
        {
            var dir = Path.Combine(Path.GetTempPath(), "isin-cert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                void run(string program, string args)
                {
                    using (var p = Process.Start(new ProcessStartInfo(program, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
                    {
                        p.StandardOutput.ReadToEnd();
                        p.StandardError.ReadToEnd();
                        p.WaitForExit();
                        Assert.True(p.ExitCode == 0, program + " " + args);
                    }
                }
                run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj \"/CN=MUDr. Isin Tests EZCA\" -keyout key.pem -out cert.pem");
                run("openssl", "pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey key.pem -in cert.pem -out cert.pfx -passout pass:");
                run("certmgr", "-add -c -p \"\" My cert.pfx");
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "cert.pem")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NamedIsinCertificateIsAnsweredWithoutADialog()
        {
            var certificate = UzisCertificateInPersonalStore();
            try
            {
                var chosen = new IsinExample.HostStream();
                f.Starter.SelectSuklCertificateFromLocalStore(0, null, chosen, "SÚKL", certificate.Thumbprint);
                var doc = new XmlDocument();
                doc.LoadXml(chosen.ToString());
                Assert.Equal("SelectCertificateFromServerStoreResult", doc.DocumentElement.Name);
                Assert.Equal(certificate.Thumbprint, doc.SelectSingleNode("//SelectedCertificate/Thumbprint")?.InnerText);
            }
            finally
            {
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(certificate);
                store.Close();
            }
        }
    }
}
