using System;
using System.IO;
using System.ServiceModel;
using System.Xml;
using valvivex.lib;
using valvivex.lib.Gdpr;
using Xunit;

namespace Tools.Tests
{
    // The GDPR processing-agreement client over WCF against the agreements stand-in.
    public class GdprTests : IDisposable
    {
        private readonly string data = Path.Combine(Path.GetTempPath(), "gdpr-" + Guid.NewGuid().ToString("N"));
        private readonly ServiceHost host;

        public GdprTests()
        {
            Directory.CreateDirectory(Path.Combine(data, "templates"));
            File.WriteAllText(Path.Combine(data, "signed.json"),
                "{\"ICO:12345678\": {\"pdf\": \"https://127.0.0.1/smlouvy/12345678.pdf\", \"reason\": \"Podepsáno 2026-03-01\"}}");
            File.WriteAllText(Path.Combine(data, "templates", "GDPR.xslt"),
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\">" +
                "<html><body>Smlouva pro <xsl:value-of select=\"customer/clientname\"/></body></html></xsl:template></xsl:stylesheet>");
            File.WriteAllText(Path.Combine(data, "templates", "GDPR.version"), "2.1");
            VendorFixture.RenewCertificate(12464);
            host = GdprAgreement.Program.Start("https://127.0.0.1:12464/csp/cds/PAG.Agreement.cls", data);
        }

        public void Dispose()
        {
            host.Close();
            Directory.Delete(data, true);
        }

        private static string Customer(string typeId, string licence) =>
            $"<customer><typeID>{typeId}</typeID><Licence>{licence}</Licence><TypAIS>MEDICUS</TypAIS><clientname>MUDr. Test</clientname>" +
            "<clientico/><clientstreet/><clientpccity/></customer>";

        [Fact]
        public void AgreementIsAskedForAndOfferedForSigning()
        {
            var client = new ValvivexContainer().Resolve<IGdprZpracovatelskaSmlouvaKlient>();
            var signed = new XmlDocument();
            signed.LoadXml(client.IsAgreementSignedX(Customer("ICO", "12345678")));
            Assert.Equal("1", signed.SelectSingleNode("/IsAgreementSignedResponse/IsAgreementSigned").InnerText);
            Assert.Equal("https://127.0.0.1/smlouvy/12345678.pdf", signed.SelectSingleNode("/IsAgreementSignedResponse/URLpath").InnerText);

            var notSigned = new XmlDocument();
            notSigned.LoadXml(client.IsAgreementSignedX(Customer("ICO", "87654321")));
            Assert.Equal("0", notSigned.SelectSingleNode("/IsAgreementSignedResponse/IsAgreementSigned").InnerText);

            // Signing renders the template for the customer into the temp folder (the browser that
            // would open it is the host's).
            string rendered = Path.Combine(Path.GetTempPath(), "ZpracSmlouva.html");
            File.Delete(rendered);
            var sign = new XmlDocument();
            sign.LoadXml(client.SignAgreement(Customer("ICO", "87654321")));
            Assert.Equal("2.1", sign.SelectSingleNode("/SignAgreementResponse/AgreementVersion").InnerText);
            Assert.Contains("Smlouva pro MUDr. Test", File.ReadAllText(rendered));
            Assert.Contains("getSigned ICO:87654321", File.ReadAllText(Path.Combine(data, "requests.log")));
        }
    }
}
