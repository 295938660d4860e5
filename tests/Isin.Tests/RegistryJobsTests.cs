using System.IO;
using System.Linq;
using System.Xml;
using valvivex.isin;
using Xunit;

namespace Isin.Tests
{
    /// <summary>One job of each registry through ComStarter, as the host calls it.</summary>
    [Collection("isin")]
    public class RegistryJobsTests
    {
        readonly IsinFixture f;
        ComStarter S => f.Starter;
        const string User = IsinFixture.User;

        public RegistryJobsTests(IsinFixture fixture) => f = fixture;

        static XmlDocument Doc(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void IsinPatientsAreFoundAndForeignersCreated()
        {
            Assert.Equal(0, S.VyhledatDleJmenoPrijmeniRcStr(User, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><rodneCislo>8001011234</rodneCislo></data>", out var found));
            Assert.Equal("P1", Doc(found).SelectSingleNode("//pacient/id")?.InnerText);

            Assert.Equal(0, S.VytvorPacientaCizinceStr(User, "<data><jmeno>Anna</jmeno><prijmeni>Schmidt</prijmeni><zemeObcanstviKod>DE</zemeObcanstviKod></data>", out var created));
            var id = Doc(created).SelectSingleNode("/result/item/id").InnerText;
            Assert.Contains(f.Registry.Records("pacienti"), r => (string)r["id"] == id && (string)r["prijmeni"] == "Schmidt");
        }

        [Fact]
        public void IsinListSearchesReturnEveryFoundPatient()
        {
            // The register holds two patients with the same name and birth number.
            for (int i = 0; i < 2; i++)
                f.Registry.Handle("POST", "api/v1/pacienti/VytvorPacientaCizince", new System.Collections.Specialized.NameValueCollection(),
                    "{\"jmeno\":\"Petr\",\"prijmeni\":\"Černý\",\"rodneCislo\":\"7001010001\"}", "application/json");

            Assert.Equal(0, S.VyhledatSeznamDleJmenoPrijmeniRcStr(User, "<data><jmeno>Petr</jmeno><prijmeni>Černý</prijmeni><rodneCislo>7001010001</rodneCislo></data>", out var list));
            Assert.Equal(2, Doc(list).SelectNodes("/result/item[rodneCislo='7001010001']").Count);
            Assert.Equal(0, S.VyhledatMePacientyStr(User, "<data/>", out var mine));
            Assert.NotNull(Doc(mine).SelectSingleNode("/result/item[id='P2']"));
        }

        [Fact]
        public void IsinVaccinationGetsADoseAndACertificatePdf()
        {
            Assert.Equal(0, S.VytvorNeboZmenVakcinaciStr(User, "<data><pacientId>P2</pacientId><typOckovaniKod>TET</typOckovaniKod><indikace>P</indikace></data>", out var vaccination));
            var id = Doc(vaccination).SelectSingleNode("//id").InnerText;
            Assert.Equal(0, S.VytvorNeboZmenDavkuStr(User, $"<data><vakcinaceId>{id}</vakcinaceId><ockovaciLatkaKod>TE01</ockovaciLatkaKod><datumVakcinace>2026-12-01</datumVakcinace><sarze>AB123</sarze></data>", out _));

            Assert.Equal(0, S.NacistVakcinaceCertifikatPdfStr(User, $"<data><vakcinaceId>{id}</vakcinaceId></data>", out var pdf));
            var text = File.ReadAllText(Doc(pdf).SelectSingleNode("//file").InnerText);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("AB123", text);
        }

        [Fact]
        public void IsinVaccinationCardPdfIsTheCardOfThePatient()
        {
            Assert.Equal(0, S.VytvorNeboZmenVakcinaciStr(User, "<data><pacientId>P1</pacientId><typOckovaniKod>COVID</typOckovaniKod><indikace>P</indikace></data>", out _));
            Assert.Equal(0, S.NacistOckovaciPrukazPdfStr(User, "<data><pacientId>P1</pacientId></data>", out var pdf));
            Assert.Contains("NacistOckovaciPrukazPdf", File.ReadAllText(Doc(pdf).SelectSingleNode("//file").InnerText));
        }

        [Fact]
        public void IsinDoseKeepsItsWalkInFlag()
        {
            Assert.Equal(0, S.VytvorNeboZmenDavkuStr(User, "<data><vakcinaceId>V9</vakcinaceId><ockovaciLatkaKod>TE01</ockovaciLatkaKod><datumVakcinace>2026-12-03</datumVakcinace><sarze>WALKIN</sarze><bezObjednani>true</bezObjednani></data>", out _));
            Assert.True((bool?)Assert.Single(f.Registry.Records("vakcinace", "davka"), r => (string)r["sarze"] == "WALKIN")["bezObjednani"]);
        }

        [Fact]
        public void IsinCodeListsWorkersAndStatusAnswer()
        {
            Assert.Equal(0, S.NactiOckovaciLatkyStr(User, out var vaccines));
            Assert.Equal(2, Doc(vaccines).SelectNodes("/result/item").Count);
            Assert.Equal(0, S.NactiPracovnikyStr(User, out var workers));
            Assert.NotNull(Doc(workers).SelectSingleNode("//item[nrzpCislo='123456789']"));
            Assert.Equal(0, S.StatusStr(User, out var status));
            Assert.Equal("OK", Doc(status).SelectSingleNode("//stav")?.InnerText);
        }

        [Fact]
        public void NrzpWorkerIsFoundByNumberAndOckoCodeListsBySource()
        {
            Assert.Equal(0, S.NactiPracovnikaStr(User, "<data><id>987654321</id></data>", out var worker));
            Assert.Equal("Svoboda", Doc(worker).SelectSingleNode("/result/item/prijmeni")?.InnerText);
            Assert.Equal(0, S.NactiPracovnikaStr(User, "<data><id>555555555</id></data>", out var none));
            Assert.Null(Doc(none).SelectSingleNode("/result/item"));
            Assert.Equal(0, S.Ocko.Ciselniky.KolektivSARIStr(User, out var kolektiv));
            Assert.Equal(2, Doc(kolektiv).SelectNodes("/result/item").Count);
            Assert.Equal(0, S.Ocko.Ciselniky.SouvislostStr(User, "<data/>", out var souvislost));
            Assert.Equal(2, Doc(souvislost).SelectNodes("/result/item").Count);
        }

        [Fact]
        public void IsinProviderIsLookedUpByIcp()
        {
            Assert.Equal(0, S.NactiIcoIcpStr(User, "<data><icp>22222222</icp></data>", out var found));
            Assert.Equal(new[] { "87654321" }, Doc(found).SelectNodes("/result/item/ico").Cast<XmlNode>().Select(n => n.InnerText).ToArray());
        }

        [Fact]
        public void CovidTestRequestIsWrittenAndChecked()
        {
            Assert.Equal(0, S.Isin.CovidTesty.ZapsatZadankuStr(User, "<data><testovanyJmeno>Eva</testovanyJmeno><testovanyPrijmeni>Malá</testovanyPrijmeni><testovanyCisloPojistence>8555051234</testovanyCisloPojistence><typyTestu>AG</typyTestu></data>", out var written));
            var number = Doc(written).SelectSingleNode("//cisloZadanky").InnerText;
            Assert.Equal(0, S.Isin.CovidTesty.OveritZadankuStr(User, $"<data><cisloZadanky>{number}</cisloZadanky></data>", out var check));
            Assert.Equal("8555051234", Doc(check).SelectSingleNode("//testovanyCisloPojistence")?.InnerText);
        }

        [Fact]
        public void MedicineRequestsAreCreatedAndListedForThePatient()
        {
            Assert.Equal(0, S.Isin.LekoveZadanky.VytvorZadankuStr(User, "<data><pacientId>P2</pacientId><lekKod>0250916</lekKod></data>", out _));
            Assert.Equal(0, S.Isin.LekoveZadanky.VytvorZadankuStr(User, "<data><pacientId>P2</pacientId><lekKod>0049860</lekKod></data>", out _));
            Assert.Equal(0, S.Isin.LekoveZadanky.NactiZadankyPacientaStr(User, "<data><pacientId>P2</pacientId></data>", out var list));
            Assert.Equal(2, Doc(list).SelectNodes("/result/item[pacientId='P2']").Count);
        }

        [Fact]
        public void OckoPatientAndDosesRoundTrip()
        {
            Assert.Equal(0, S.Ocko.Pacienti.VyhledatDleJmenoPrijmeniRcStr(User, "<data><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni><rodneCislo>855505/1234</rodneCislo><pcz>000</pcz></data>", out var patient));
            Assert.Equal("P2", Doc(patient).SelectSingleNode("/result/pacient/id")?.InnerText);

            Assert.Equal(0, S.Ocko.Vakcinace.VytvoritNeboZmenitDavkuStr(User, "<data><cisloPacienta>P2</cisloPacienta><ockovaciLatkaKod>CO01</ockovaciLatkaKod><datumVakcinace>2026-12-02</datumVakcinace><sarze>X7</sarze></data>", out var dose));
            Assert.StartsWith("D", Doc(dose).SelectSingleNode("/result/cisloDavky")?.InnerText);
            Assert.Equal(0, S.Ocko.Vakcinace.NacistDavkyPacientaStr(User, "<data><id>P2</id><pcz>000</pcz></data>", out var doses));
            Assert.NotNull(Doc(doses).SelectSingleNode("/result/vakcinace[sarze='X7']"));
            Assert.Equal(0, S.Ocko.Vakcinace.SmazatDavkuStr(User, $"<data><id>{Doc(dose).SelectSingleNode("/result/cisloDavky").InnerText}</id><pcz>000</pcz></data>", out _));
            Assert.DoesNotContain(f.Registry.Records("vakcinace"), r => (string)r["sarze"] == "X7");
        }

        [Fact]
        public void OckoReportsAreFiledAndSariListed()
        {
            Assert.Equal(0, S.Ocko.HlaseniInfO.VytvoritHlaseniStr(User, "<data><rid>P1</rid><datumnarozeni>1980-01-01</datumnarozeni><diagnozakod>A08.1</diagnozakod><icp>11111111</icp><pcz>000</pcz></data>", out var report));
            var number = Doc(report).SelectSingleNode("//cisloHlaseni").InnerText;
            Assert.Equal(0, S.Ocko.HlaseniInfO.ZmenitHlaseniStr(User, $"<data><cislohlaseni>{number}</cislohlaseni><rid>P1</rid><datumnarozeni>1980-01-01</datumnarozeni><diagnozakod>A08.2</diagnozakod><icp>11111111</icp><pcz>000</pcz></data>", out _));
            Assert.Equal("A08.2", (string)Assert.Single(f.Registry.Records("hlaseni"), r => (string)r["cisloHlaseni"] == number)["diagnozaKod"]);
            Assert.Equal(0, S.Ocko.HlaseniInfO.SmazatHlaseniStr(User, $"<data><cislohlaseni>{number}</cislohlaseni><pcz>000</pcz></data>", out _));
            Assert.DoesNotContain(f.Registry.Records("hlaseni"), r => (string)r["cisloHlaseni"] == number);

            Assert.Equal(0, S.Ocko.HlaseniSARI.VytvoritVstupniHlaseniStr(User, "<data><pacientrid>P1</pacientrid><datumnarozeni>1980-01-01</datumnarozeni><datumhlaseni>2026-12-10</datumhlaseni><koddiagnozy>J11.1</koddiagnozy><poskytovatel><pcz>000</pcz></poskytovatel></data>", out var sari));
            var id = Doc(sari).SelectSingleNode("//idHlaseni").InnerText;
            Assert.Equal(0, S.Ocko.HlaseniSARI.AktualniVypisStr(User, "<data><poskytovatelpcz>000</poskytovatelpcz><datumhlaseniod>2026-12-01</datumhlaseniod></data>", out var list));
            Assert.NotNull(Doc(list).SelectSingleNode($"/result/hlaseni[cisloHlaseni='{id}']"));
        }

        /// <summary>Sends an examination asynchronously and picks the answer up by its uuid, as the host polls.</summary>
        internal static string AriAsync(ComStarter s, string data)
        {
            var uuid = s.ARI.ZalozVysetreniAsync(new IsinExample.HostStream(User), new IsinExample.HostStream(data));
            string picked = null;
            for (int i = 0; i < 100 && !s.Pickup.PickupMessageStr(uuid, out picked); i++) System.Threading.Thread.Sleep(100);
            return picked;
        }

        [Fact]
        public void AriExaminationIsStoredAndPickedUp()
        {
            var picked = AriAsync(S, "<data><zarizeniBase><pcz>000</pcz><icp>11111111</icp></zarizeniBase><pacientRID>2001</pacientRID><datumNarozeni>1980-01-01</datumNarozeni><datumVysetreni>2026-12-10</datumVysetreni><hlavniDg>J06.9</hlavniDg></data>");
            Assert.Equal("zalozVysetreni", Doc(picked).DocumentElement.Name);
            Assert.Contains(f.Registry.Records("ari"), r => (string)r["hlavniDg"] == "J06.9" && (string)r["pacientRID"] == "2001");
            Assert.Equal(0, S.ARI.ZobrazVysetreniStr(User, "<data><icp>11111111</icp><pcz>000</pcz></data>", out var list));
            Assert.NotNull(Doc(list).SelectSingleNode("/result/item[pacientRID='2001']"));
        }

        [Fact]
        public void AriCreatedOnItsOwnSendsAnAsyncExamination()
        {
            // The host may create the ARI object by its own COM class, not through the starter.
            var ari = new valvivex.isin.ari.ApiRegistrAri();
            var uuid = ari.ZalozVysetreniAsync(new IsinExample.HostStream(User), new IsinExample.HostStream("<data><zarizeniBase><pcz>000</pcz><icp>11111111</icp></zarizeniBase><pacientRID>2002</pacientRID><datumNarozeni>1981-01-01</datumNarozeni><datumVysetreni>2026-12-11</datumVysetreni><hlavniDg>J06.9</hlavniDg></data>"));
            Assert.NotEqual(System.Guid.Empty.ToString(), uuid);
            for (int i = 0; i < 100 && !f.Registry.Records("ari").Any(r => (string)r["pacientRID"] == "2002"); i++) System.Threading.Thread.Sleep(100);
            Assert.Contains(f.Registry.Records("ari"), r => (string)r["pacientRID"] == "2002");
        }

        [Fact]
        public void IsclTreatmentIsStoredAndFound()
        {
            Assert.Equal(0, S.ISCL.LecbaNovaStr(User, "<data><pacient><pacientrid>3001</pacientrid><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni></pacient><diagnoza>C50</diagnoza><datumzahajeni>2026-11-01</datumzahajeni></data>", out var created));
            Assert.StartsWith("L", Doc(created).SelectSingleNode("//cisloLecby")?.InnerText);
            Assert.Equal(0, S.ISCL.LecbaNovaStr(User, "<data><pacient><pacientrid>3002</pacientrid><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni></pacient><diagnoza>C61</diagnoza><datumzahajeni>2026-11-15</datumzahajeni></data>", out _));
            Assert.Equal(0, S.ISCL.LecbaInfoStr(User, "<data><pacient><pacientrid>3001</pacientrid></pacient></data>", out var info));
            Assert.NotNull(Doc(info).SelectSingleNode("//item[diagnoza='C50']"));
            Assert.Null(Doc(info).SelectSingleNode("//item[pacient/pacientRid!='3001']"));
            Assert.Equal(0, S.ISCL.Ciselnik.LecivaStr(User, out var medicines));
            Assert.Equal(2, Doc(medicines).SelectNodes("/result/item").Count);
        }

        [Fact]
        public void IsclTreatmentsOfAPeriodAreListedWithTheirEndDate()
        {
            Assert.Equal(0, S.ISCL.LecbaNovaStr(User, "<data><pacient><pacientrid>3003</pacientrid></pacient><diagnoza>C34</diagnoza><datumzahajeni>2026-10-01</datumzahajeni><datumukonceni>2026-10-20</datumukonceni></data>", out _));
            // No patient asks for every treatment of the period.
            Assert.Equal(0, S.ISCL.LecbaInfoStr(User, "<data><datumzacatek>2026-10-01</datumzacatek></data>", out var info));
            Assert.StartsWith("2026-10-20", Doc(info).SelectSingleNode("//item[diagnoza='C34']/datumUkonceni")?.InnerText);
        }

        const string UserThroughVendor = "<user><serverid>3</serverid><pcz>000</pcz><timeout>20</timeout></user>";

        [Fact]
        public void NrpzsFreeBedsOfAWardAreReportedThroughTheVendorServer()
        {
            const string report = "<data><ico>12345678</ico><pcz>000</pcz><pcdp>7</pcdp><datumHlaseni>2026-12-13T08:00:00</datumHlaseni><kodOborPece>101</kodOborPece><kodFormaPece>A</kodFormaPece><pocetVolnychLuzek>{0}</pocetVolnychLuzek><celkovyPocetLuzek>20</celkovyPocetLuzek></data>";
            Assert.Equal(0, S.NRPZS.ObsazenostLuzek.VolnaLuzkaStr(UserThroughVendor, string.Format(report, 4), out _));
            Assert.Equal(0, S.NRPZS.ObsazenostLuzek.VolnaLuzkaStr(UserThroughVendor, string.Format(report, 3), out _));
            // The newer report of the ward replaces the older one.
            Assert.Equal("3", (string)Assert.Single(f.Registry.Records("luzka"), r => (string)r["pcdp"] == "7")["pocetVolnychLuzek"]);
        }

        [Fact]
        public void KsrzisRequestIsStoredThroughTheVendorServer()
        {
            Assert.Equal(0, S.Ksrzis.CudZadankaStr(UserThroughVendor, "<data><pacientRid>4001</pacientRid><duvod>Kontrola</duvod></data>", out var output));
            Assert.StartsWith("Z", Doc(output).SelectSingleNode("//cisloZadanky")?.InnerText);
            Assert.Contains(f.Registry.Records("ksrzis"), r => (string)r["pacientRid"] == "4001");
        }

        [Fact]
        public void ReservaticReservationsAreFilteredByDate()
        {
            var user = User.Replace("</user>", "<apikey>token</apikey></user>");
            Assert.Equal(0, S.Reservatic.VratRezervaceStr(user, "<data><service>1</service><dateFrom>2026-12-15</dateFrom><dateTo>2026-12-15</dateTo></data>", out var list));
            Assert.Equal(new[] { "52" }, Doc(list).SelectNodes("//data/id").Cast<XmlNode>().Select(n => n.InnerText).ToArray());
        }
    }
}
