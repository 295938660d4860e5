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

        [Fact]
        public void NamedIsinCertificateIsAnsweredWithoutADialog()
        {
            // A test certificate with its key in the personal store (this run's own, see IsinFixture).
            var certificate = IsinExample.TestCertificate.Add("MUDr. Isin Tests");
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
                IsinExample.TestCertificate.Remove(certificate);
            }
        }
    }
}
