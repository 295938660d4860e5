using System.Xml;
using valvivex.isin;
using Xunit;

namespace Isin.Tests
{
    /// <summary>The checks and error paths the registries' jobs rest on.</summary>
    [Collection("isin")]
    public class RulesTests
    {
        readonly IsinFixture f;
        ComStarter S => f.Starter;
        const string User = IsinFixture.User;

        public RulesTests(IsinFixture fixture) => f = fixture;

        static XmlDocument Doc(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void IsinCallWithoutTheWorkerIsRefusedBeforeSending()
        {
            var code = S.VyhledatDleJmenoPrijmeniRcStr("<user><serverid>1</serverid><pcz>000</pcz></user>",
                "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><rodneCislo>8001011234</rodneCislo></data>", out var output);
            Assert.Equal(-3, code);
            Assert.Equal("ArgumentException", Doc(output).SelectSingleNode("/result/exception")?.InnerText);
        }

        [Fact]
        public void MalformedUserXmlComesBackAsAnErrorCode()
        {
            // XmlException's own code, not the SystemException catch-all's -17.
            Assert.Equal(-29, S.StatusStr("<user>", out _));
        }

        [Fact]
        public void DerivedExceptionsKeepTheirOwnErrorCodes()
        {
            // Each is tested ahead of its base (ArgumentException, FormatException, OperationCanceledException,
            // XmlSchemaException, IOException), whose codes -3, -7, -52, -32 and -36 they would otherwise get.
            Assert.Equal(-27, ExceptionWriter.ToErrorCode(new System.Globalization.CultureNotFoundException()));
            Assert.Equal(-51, ExceptionWriter.ToErrorCode(new System.ComponentModel.InvalidAsynchronousStateException()));
            Assert.Equal(-20, ExceptionWriter.ToErrorCode(new System.UriFormatException()));
            Assert.Equal(-18, ExceptionWriter.ToErrorCode(new System.Threading.Tasks.TaskCanceledException()));
            Assert.Equal(-34, ExceptionWriter.ToErrorCode(new System.Xml.Schema.XmlSchemaInferenceException()));
            Assert.Equal(-37, ExceptionWriter.ToErrorCode(new System.IO.FileLoadException()));
            Assert.Equal(-38, ExceptionWriter.ToErrorCode(new System.IO.FileNotFoundException()));
            Assert.Equal(-40, ExceptionWriter.ToErrorCode(new System.IO.EndOfStreamException()));
        }

        [Fact]
        public void DoseDeleteWithoutAnIdIsRefusedBeforeSending()
        {
            Assert.Equal(-4, S.SmazatDavkuStr(User, "<data><id></id></data>", out var output));
            Assert.Equal("ArgumentNullException", Doc(output).SelectSingleNode("/result/exception")?.InnerText);
        }

        [Fact]
        public void RegistryRefusalComesBackAsItsHttpCode()
        {
            Assert.Equal(400, S.Ocko.Vakcinace.VytvoritNeboZmenitDavkuStr(User, "<data><cisloPacienta>P1</cisloPacienta></data>", out var output));
            Assert.Equal("400", Doc(output).SelectSingleNode("//errorCode")?.InnerText);
        }

        [Fact]
        public void SariReportThatDoesNotReadIsNotSent()
        {
            var before = f.Registry.Records("sari").Count;
            Assert.NotEqual(0, S.Ocko.HlaseniSARI.VytvoritVstupniHlaseniStr(User, "<hlaseni><pacientrid>P1</pacientrid></hlaseni>", out var output));
            Assert.Contains("was not expected", Doc(output).SelectSingleNode("/result/vysledek")?.InnerText);
            Assert.Equal(before, f.Registry.Records("sari").Count);
        }

        [Fact]
        public void StreamFormWritesTheAnswerIntoTheHostStream()
        {
            var output = new IsinExample.HostStream();
            Assert.Equal(0, S.VyhledatDleJmenoPrijmeniRcXml(new IsinExample.HostStream(User),
                new IsinExample.HostStream("<data><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni><rodneCislo>8555051234</rodneCislo></data>"), output));
            Assert.Equal("P2", Doc(output.ToString()).SelectSingleNode("//pacient/id")?.InnerText);
        }

        [Fact]
        public void OckoStreamFormWritesItsErrorIntoTheHostStream()
        {
            // An empty data stream fails before sending; the error document goes to the host's stream.
            var output = new IsinExample.HostStream();
            Assert.NotEqual(0, S.Ocko.Pacienti.VyhledatPacientaDleIdXml(new IsinExample.HostStream(User), new IsinExample.HostStream(), output));
            Assert.NotNull(Doc(output.ToString()).SelectSingleNode("/result/exception"));
        }

        [Fact]
        public void UnknownPatientIsAnsweredAsNotFoundNotAsAnError()
        {
            // The registry's 404 is turned into a PacientNebylNalezen result with code 0.
            var code = S.VyhledatPacientaDleIdStr(User, "<data><id>P999</id></data>", out var output);
            Assert.Equal(0, code);
            Assert.Equal("PacientNebylNalezen", Doc(output).SelectSingleNode("//vysledek")?.InnerText);
        }

        [Fact]
        public void OckoUnknownPatientIdIsAnsweredAsNotFound()
        {
            S.Ocko.Pacienti.VyhledatPacientaDleIdStr(User, "<data><id>P999</id><pcz>000</pcz></data>", out var output);
            Assert.Equal("Pacient nebyl podle zadaných kritérií nalezen.", Doc(output).SelectSingleNode("/result/message")?.InnerText);
        }

        [Fact]
        public void PageSizeOfTownsIsKeptBetweenOneAndAThousand()
        {
            Assert.Equal(0, S.Ocko.Ciselniky.MestoPscStr(User, "<data><maxPocetZaznamu>2</maxPocetZaznamu></data>", out var two));
            Assert.Equal(2, Doc(two).SelectNodes("/result/item").Count);
            Assert.Equal(0, S.Ocko.Ciselniky.MestoPscStr(User, "<data><maxPocetZaznamu>0</maxPocetZaznamu></data>", out var all));
            Assert.Equal(3, Doc(all).SelectNodes("/result/item").Count);
        }

        [Fact]
        public void NonNumericLoginKeepsThePreviousUser()
        {
            S.Login("12");
            S.Login("abc");
            Assert.Equal(12, ComMainStarter.Core.AisUserId);
            S.Login("12|auth-7");
            Assert.Equal("auth-7", ComMainStarter.Core.AisAuthUserId);
        }

        [Fact]
        public void SecondAriExaminationOfTheDayIsRefusedAsConflict()
        {
            const string exam = "<data><zarizeniBase><pcz>000</pcz></zarizeniBase><pacientRID>2002</pacientRID><datumNarozeni>1980-01-01</datumNarozeni><datumVysetreni>2026-12-11</datumVysetreni><hlavniDg>J11.1</hlavniDg></data>";
            Assert.Equal("zalozVysetreni", Doc(RegistryJobsTests.AriAsync(S, exam)).DocumentElement.Name);
            var second = RegistryJobsTests.AriAsync(S, exam);
            // The pickup message carries the registry's 409; the registry keeps the first one only.
            Assert.Equal("409", Doc(second).SelectSingleNode("//errorCode")?.InnerText);
            Assert.Single(f.Registry.Records("ari"), r => (string)r["pacientRID"] == "2002");
        }

        [Fact]
        public void ReservaticWithoutApiTokenIsRefused()
        {
            Assert.NotEqual(0, S.Reservatic.VratServicesStr(User, out _));
        }
    }
}
