// Example of the host's part for the isin library (015): the practice software creates ComStarter,
// hands it the initialise document and the logged-in user, and calls the registries' jobs with
// the user XML (server, worker, provider) and the data XML. The registries here are the stand-in
// stubs/IsinApi, started on the address the app setting isinUrl names.
using System;
using System.Configuration;
using System.IO;
using valvivex.isin;

namespace IsinExample
{
    public static class Program
    {
        /// <summary>The initialise document: the database, and the vendor's server (app setting vendorServer) that relays ServerID 3.</summary>
        static string InitializeDoc(string vendorServer) =>
            "<initializeDoc><AisDbid>6f1c1a52-3a55-4c3a-9f55-2b2d3f4e5a61</AisDbid><NetType>LAN</NetType>" +
            $"<ServerName>{vendorServer.Split(':')[0]}</ServerName><ServerPort>{vendorServer.Split(':')[1]}</ServerPort>" +
            "<aisDb><aisType>AMB</aisType><aisUrl>http://127.0.0.1/ais</aisUrl></aisDb></initializeDoc>";

        /// <summary>The user XML for the registries reached only through the vendor's server (NRPZS, KSRZIS).</summary>
        public const string UserThroughVendor = "<user><serverid>3</serverid><pcz>000</pcz><timeout>20</timeout></user>";

        /// <summary>The user XML the host sends with every call: registry server 1 (isinUrl), worker and provider.</summary>
        public const string User =
            "<user><serverid>1</serverid><pcz>000</pcz><pracovnikNrzpCislo>123456789</pracovnikNrzpCislo>" +
            "<pracovnikJmeno>Jana</pracovnikJmeno><pracovnikPrijmeni>Dvořáková</pracovnikPrijmeni><timeout>20</timeout></user>";

        public static int Main()
        {
            var url = new Uri(ConfigurationManager.AppSettings["isinUrl"]);
            Out = Console.Out;
            Console.SetOut(TextWriter.Null);
            // The host's part: the user's personal certificate store exists (the NRPZS client certificate
            // is looked up there, in an existing store only); a fresh home has none until it is opened for writing.
            using (var personal = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser))
                personal.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);
            using (IsinApi.Program.Start(IsinApi.Registry.FromFile(AppDomain.CurrentDomain.BaseDirectory + "registry.json"), url.Port))
            {
                // No desktop here: the library's errors come back to the caller instead of a message box.
                valvivex.isin.logger.Logger.ShowErrorRequested = false;
                var starter = new ComStarter();
                starter.Init(InitializeDoc(ConfigurationManager.AppSettings["vendorServer"] ?? "127.0.0.1:12343"));
                starter.Login("12");
                try
                {
                    Run(starter);
                }
                finally
                {
                    starter.Dispose();
                }
            }
            return 0;
        }

        /// <summary>The library traces to the console; the example prints its results here.</summary>
        static TextWriter Out = Console.Out;

        static void Show(string job, int code, string output) =>
            Out.WriteLine($"== {job}: {code}\n{output}\n");

        /// <summary>A user XML without the worker: the library refuses it before any call.</summary>
        public const string UserWithoutWorker = "<user><serverid>1</serverid><pcz>000</pcz></user>";

        public static void Run(ComStarter s)
        {
            string o;
            // ISIN v1: status, code lists, NRZP workers.
            Show("ISIN status", s.StatusStr(User, out o), o);
            Show("ISIN code list: vaccines", s.NactiOckovaciLatkyStr(User, out o), o);
            Show("ISIN code list: insurers", s.NactiZdravotniPojistovnaStr(User, out o), o);
            Show("NRZP workers", s.NactiPracovnikyStr(User, out o), o);
            Show("ISIN provider by ICO 12345678", s.NactiIcoIcpStr(User, "<data><ico>12345678</ico></data>", out o), o);
            Show("ISIN provider by ICP 22222222", s.NactiIcoIcpStr(User, "<data><icp>22222222</icp><pocetZaznamu>5</pocetZaznamu></data>", out o), o);
            Show("ISIN provider by an unknown ICP (none)", s.NactiIcoIcpStr(User, "<data><icp>99999999</icp></data>", out o), o);

            // ISIN v1 patients: two from the register, one foreigner created, and a call without the worker.
            Show("ISIN patient Jan Novák", s.VyhledatDleJmenoPrijmeniRcStr(User, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><rodneCislo>8001011234</rodneCislo></data>", out o), o);
            Show("ISIN patient Eva Malá", s.VyhledatDleJmenoPrijmeniRcStr(User, "<data><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni><rodneCislo>8555051234</rodneCislo></data>", out o), o);
            Show("ISIN new foreign patient", s.VytvorPacientaCizinceStr(User, "<data><jmeno>John</jmeno><prijmeni>Smith</prijmeni><zemeObcanstviKod>DE</zemeObcanstviKod><zdravotniPojistovnaKod>111</zdravotniPojistovnaKod></data>", out o), o);
            Show("ISIN patient by id", s.VyhledatPacientaDleIdStr(User, "<data><id>P2</id></data>", out o), o);
            Show("ISIN patient without the worker (refused)", s.VyhledatDleJmenoPrijmeniRcStr(UserWithoutWorker, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><rodneCislo>8001011234</rodneCislo></data>", out o), o);

            // ISIN v1 vaccinations: one for each patient, a dose, the patient's list and the certificate PDF.
            Show("ISIN vaccination for P1", s.VytvorNeboZmenVakcinaciStr(User, "<data><pacientId>P1</pacientId><typOckovaniKod>COVID</typOckovaniKod><indikace>P</indikace></data>", out o), o);
            Show("ISIN vaccination for P2", s.VytvorNeboZmenVakcinaciStr(User, "<data><pacientId>P2</pacientId><typOckovaniKod>TET</typOckovaniKod><indikace>P</indikace></data>", out o), o);
            var vakcinaceId = Value(o, "//id");
            Show("ISIN dose", s.VytvorNeboZmenDavkuStr(User, $"<data><vakcinaceId>{vakcinaceId}</vakcinaceId><ockovaciLatkaKod>TE01</ockovaciLatkaKod><datumVakcinace>2026-12-01</datumVakcinace><sarze>AB123</sarze><aplikacniCestaKod>IM</aplikacniCestaKod></data>", out o), o);
            Show("ISIN vaccinations of P2", s.NacistVakcinacePacientaStr(User, "<data><pacientId>P2</pacientId></data>", out o), o);
            Show("ISIN vaccination certificate PDF", s.NacistVakcinaceCertifikatPdfStr(User, $"<data><vakcinaceId>{vakcinaceId}</vakcinaceId></data>", out o), o);
            Show("ISIN dose delete without an id (refused before sending)", s.SmazatDavkuStr(User, "<data><id></id></data>", out o), o);

            // COVID tests and medicine requests.
            Show("COVID test request 1", s.Isin.CovidTesty.ZapsatZadankuStr(User, "<data><testovanyJmeno>Jan</testovanyJmeno><testovanyPrijmeni>Novák</testovanyPrijmeni><testovanyCisloPojistence>8001011234</testovanyCisloPojistence><typyTestu>PCR</typyTestu><ordinaceIcp>11111111</ordinaceIcp></data>", out o), o);
            Show("COVID test request 2", s.Isin.CovidTesty.ZapsatZadankuStr(User, "<data><testovanyJmeno>Eva</testovanyJmeno><testovanyPrijmeni>Malá</testovanyPrijmeni><testovanyCisloPojistence>8555051234</testovanyCisloPojistence><typyTestu>AG</typyTestu><ordinaceIcp>11111111</ordinaceIcp></data>", out o), o);
            Show("COVID test request check", s.Isin.CovidTesty.OveritZadankuStr(User, $"<data><cisloZadanky>{Value(o, "//cisloZadanky")}</cisloZadanky></data>", out o), o);
            Show("COVID test request with an unknown date (refused)", s.Isin.CovidTesty.ZapsatZadankuStr(User, "<data><testovanyJmeno>Jan</testovanyJmeno><datum>zítra</datum></data>", out o), o);
            Show("Medicine request 1", s.Isin.LekoveZadanky.VytvorZadankuStr(User, "<data><pacientId>P1</pacientId><lekKod>0250916</lekKod><pocetBaleni>1</pocetBaleni></data>", out o), o);
            Show("Medicine request 2", s.Isin.LekoveZadanky.VytvorZadankuStr(User, "<data><pacientId>P1</pacientId><lekKod>0049860</lekKod><pocetBaleni>2</pocetBaleni></data>", out o), o);
            Show("Medicine requests of P1", s.Isin.LekoveZadanky.NactiZadankyPacientaStr(User, "<data><pacientId>P1</pacientId></data>", out o), o);

            // eOčkování v2: patient, doses, code list, infectious-disease and SARI reports.
            Show("Ocko v2 patient", s.Ocko.Pacienti.VyhledatDleJmenoPrijmeniRcStr(User, "<data><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni><rodneCislo>855505/1234</rodneCislo><pcz>000</pcz></data>", out o), o);
            Show("Ocko v2 new foreign patient", s.Ocko.Pacienti.VytvorPacientaCizinceStr(User, "<data><jmeno>Maria</jmeno><prijmeni>Kowalska</prijmeni><zemeObcanstviKod>PL</zemeObcanstviKod><datumNarozeni>1990-02-02</datumNarozeni></data>", out o), o);
            Show("Ocko v2 id mapping (plain text)", s.Ocko.Pacienti.MapovaniIdStr(User, "<data><id>P1</id><pcz>000</pcz></data>", out o), o);
            Show("Ocko v2 dose 1", s.Ocko.Vakcinace.VytvoritNeboZmenitDavkuStr(User, "<data><cisloPacienta>P1</cisloPacienta><ockovaciLatkaKod>CO01</ockovaciLatkaKod><datumVakcinace>2026-12-02</datumVakcinace><sarze>X1</sarze></data>", out o), o);
            var cisloDavky = Value(o, "//cisloDavky");
            Show("Ocko v2 dose 2", s.Ocko.Vakcinace.VytvoritNeboZmenitDavkuStr(User, "<data><cisloPacienta>P1</cisloPacienta><ockovaciLatkaKod>CO01</ockovaciLatkaKod><datumVakcinace>2026-12-09</datumVakcinace><sarze>X2</sarze></data>", out o), o);
            Show("Ocko v2 dose without vaccine (refused)", s.Ocko.Vakcinace.VytvoritNeboZmenitDavkuStr(User, "<data><cisloPacienta>P1</cisloPacienta></data>", out o), o);
            Show("Ocko v2 doses of P1", s.Ocko.Vakcinace.NacistDavkyPacientaStr(User, "<data><id>P1</id><pcz>000</pcz></data>", out o), o);
            Show($"Ocko v2 dose 1 deleted ({cisloDavky})", s.Ocko.Vakcinace.SmazatDavkuStr(User, $"<data><id>{cisloDavky}</id><pcz>000</pcz></data>", out o), o);
            Show("Ocko v2 dose delete without an id (not found)", s.Ocko.Vakcinace.SmazatDavkuStr(User, "<data><id></id><pcz>000</pcz></data>", out o), o);
            Show("Ocko v2 doses of P1 after the deletion", s.Ocko.Vakcinace.NacistDavkyPacientaStr(User, "<data><id>P1</id><pcz>000</pcz></data>", out o), o);
            Show("Ocko v2 code list: towns", s.Ocko.Ciselniky.MestoPscStr(User, "<data><maxPocetZaznamu>2</maxPocetZaznamu></data>", out o), o);
            Show("Infectious disease report 1", s.Ocko.HlaseniInfO.VytvoritHlaseniStr(User, "<data><rid>P1</rid><datumnarozeni>1980-01-01</datumnarozeni><diagnozakod>A08.1</diagnozakod><icp>11111111</icp><pcz>000</pcz></data>", out o), o);
            var hlaseni1 = Value(o, "//cisloHlaseni");
            Show("Infectious disease report 2", s.Ocko.HlaseniInfO.VytvoritHlaseniStr(User, "<data><rid>P2</rid><datumnarozeni>1985-05-05</datumnarozeni><diagnozakod>B01.9</diagnozakod><icp>11111111</icp><pcz>000</pcz></data>", out o), o);
            var hlaseni2 = Value(o, "//cisloHlaseni");
            Show($"Infectious disease report 1 changed ({hlaseni1})", s.Ocko.HlaseniInfO.ZmenitHlaseniStr(User, $"<data><cislohlaseni>{hlaseni1}</cislohlaseni><rid>P1</rid><datumnarozeni>1980-01-01</datumnarozeni><diagnozakod>A08.2</diagnozakod><icp>11111111</icp><pcz>000</pcz></data>", out o), o);
            Show($"Infectious disease report 2 deleted ({hlaseni2})", s.Ocko.HlaseniInfO.SmazatHlaseniStr(User, $"<data><cislohlaseni>{hlaseni2}</cislohlaseni><pcz>000</pcz></data>", out o), o);
            Show("Infectious disease report with an unknown number deleted (not found)", s.Ocko.HlaseniInfO.SmazatHlaseniStr(User, "<data><cislohlaseni>H1</cislohlaseni><pcz>000</pcz></data>", out o), o);
            Show("SARI report 1", s.Ocko.HlaseniSARI.VytvoritVstupniHlaseniStr(User, "<data><pacientrid>P1</pacientrid><datumnarozeni>1980-01-01</datumnarozeni><datumhlaseni>2026-12-10</datumhlaseni><koddiagnozy>J11.1</koddiagnozy><poskytovatel><pcz>000</pcz><icp>11111111</icp></poskytovatel></data>", out o), o);
            Show("SARI report 2", s.Ocko.HlaseniSARI.VytvoritVstupniHlaseniStr(User, "<data><pacientrid>P2</pacientrid><datumnarozeni>1985-05-05</datumnarozeni><datumhlaseni>2026-12-11</datumhlaseni><koddiagnozy>J06.9</koddiagnozy><poskytovatel><pcz>000</pcz><icp>11111111</icp></poskytovatel></data>", out o), o);
            Show("SARI report that does not read (refused)", s.Ocko.HlaseniSARI.VytvoritVstupniHlaseniStr(User, "<hlaseni><pacientrid>P1</pacientrid></hlaseni>", out o), o);
            Show("SARI current list", s.Ocko.HlaseniSARI.AktualniVypisStr(User, "<data><poskytovatelpcz>000</poskytovatelpcz><datumhlaseniod>2026-12-01</datumhlaseniod></data>", out o), o);

            // ARI examinations, ISCL treatments.
            Show("ARI code list: diagnoses", s.ARI.CiselnikDiagnozStr(User, out o), o);
            Show("ARI examination 1", s.ARI.ZalozVysetreniStr(User, "<data><zarizeniBase><pcz>000</pcz><icp>11111111</icp></zarizeniBase><pacientRID>1001</pacientRID><datumNarozeni>1980-01-01</datumNarozeni><datumVysetreni>2026-12-10</datumVysetreni><hlavniDg>J06.9</hlavniDg></data>", out o), o);
            Show("ARI examination 2", s.ARI.ZalozVysetreniStr(User, "<data><zarizeniBase><pcz>000</pcz><icp>11111111</icp></zarizeniBase><pacientRID>1002</pacientRID><datumNarozeni>1985-05-05</datumNarozeni><datumVysetreni>2026-12-11</datumVysetreni><hlavniDg>J11.1</hlavniDg></data>", out o), o);
            // ARI asynchronously: the host gets a uuid at once and picks the answer up when the monitor says so.
            var uuid = s.ARI.ZalozVysetreniAsync(new HostStream(User), new HostStream("<data><zarizeniBase><pcz>000</pcz><icp>11111111</icp></zarizeniBase><pacientRID>1003</pacientRID><datumNarozeni>1990-03-03</datumNarozeni><datumVysetreni>2026-12-12</datumVysetreni><hlavniDg>J06.9</hlavniDg></data>"));
            string picked = null;
            for (int i = 0; i < 100 && !s.Pickup.PickupMessageStr(uuid, out picked); i++) System.Threading.Thread.Sleep(100);
            Show($"ARI examination, asynchronous ({uuid})", picked == null ? -1 : 0, picked);
            Show("ARI examinations of ICP 11111111", s.ARI.ZobrazVysetreniStr(User, "<data><icp>11111111</icp><pcz>000</pcz></data>", out o), o);
            Show("ARI examinations without the ICP (refused)", s.ARI.ZobrazVysetreniStr(User, "<data><pcz>000</pcz></data>", out o), o);
            Show("ISCL code list: medicines", s.ISCL.Ciselnik.LecivaStr(User, out o), o);
            Show("ISCL code list: diagnostic groups", s.ISCL.Ciselnik.DiagnostickaSkupinaStr(User, out o), o);
            Show("ISCL code list: insurers", s.ISCL.Ciselnik.PojistovnaStr(User, out o), o);
            Show("ISCL code list: ATC", s.ISCL.Ciselnik.AtcStr(User, out o), o);
            Show("ISCL code list: specialties", s.ISCL.Ciselnik.OdbornostStr(User, out o), o);
            Show("ISCL code list: end of treatment", s.ISCL.Ciselnik.UkonceniLecbyStr(User, out o), o);
            Show("ISCL treatment 1", s.ISCL.LecbaNovaStr(User, "<data><pacient><pacientrid>1001</pacientrid><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni></pacient><diagnoza>C50</diagnoza><datumzahajeni>2026-11-01</datumzahajeni></data>", out o), o);
            Show("ISCL treatment 2", s.ISCL.LecbaNovaStr(User, "<data><pacient><pacientrid>1002</pacientrid><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni></pacient><diagnoza>C61</diagnoza><datumzahajeni>2026-11-15</datumzahajeni></data>", out o), o);
            // NRPZS free beds and KSRZIS requests: only through the vendor's server (stubs/VendorServer with its
            // /isin/ relay), which must be running for these calls.
            Show("NRPZS health (via vendor server)", s.NRPZS.HealthStr(UserThroughVendor, out o), o);
            Show("NRPZS care forms (via vendor server)", s.NRPZS.ObsazenostLuzek.NactiFormyPeceStr(UserThroughVendor, out o), o);
            Guarded("NRPZS free beds of a ward (via vendor server)", () => { var c = s.NRPZS.ObsazenostLuzek.VolnaLuzkaStr(UserThroughVendor, "<data><ico>12345678</ico><pcz>000</pcz><pcdp>1</pcdp><datumHlaseni>2026-12-13T08:00:00</datumHlaseni><kodOborPece>101</kodOborPece><kodFormaPece>A</kodFormaPece><pocetVolnychLuzek>4</pocetVolnychLuzek><celkovyPocetLuzek>20</celkovyPocetLuzek></data>", out var x); return (c, x); });
            Guarded("NRPZS free beds of a second ward (via vendor server)", () => { var c = s.NRPZS.ObsazenostLuzek.VolnaLuzkaStr(UserThroughVendor, "<data><ico>12345678</ico><pcz>000</pcz><pcdp>2</pcdp><datumHlaseni>2026-12-13T08:00:00</datumHlaseni><kodOborPece>501</kodOborPece><kodFormaPece>A</kodFormaPece><pocetVolnychLuzek>1</pocetVolnychLuzek><celkovyPocetLuzek>12</celkovyPocetLuzek></data>", out var x); return (c, x); });
            Guarded("NRPZS report with an unknown element (refused)", () => { var c = s.NRPZS.ObsazenostLuzek.VolnaLuzkaStr(UserThroughVendor, "<data><pcz>000</pcz><formaPece>A</formaPece></data>", out var x); return (c, x); });
            Show("KSRZIS request (via vendor server)", s.Ksrzis.CudZadankaStr(UserThroughVendor, "<data><pacientRid>1001</pacientRid><duvod>Vyšetření</duvod></data>", out o), o);
            Show("KSRZIS second request (via vendor server)", s.Ksrzis.CudZadankaStr(UserThroughVendor, "<data><pacientRid>1002</pacientRid><duvod>Kontrola</duvod></data>", out o), o);
            Show("KSRZIS request without data (refused)", s.Ksrzis.CudZadankaStr(UserThroughVendor, "", out o), o);
            Show("KSRZIS request after it (via vendor server)", s.Ksrzis.CudZadankaStr(UserThroughVendor, "<data><pacientRid>1003</pacientRid><duvod>Kontrola</duvod></data>", out o), o);

            // SÚKL certificate choice from the local store "IsinCertificates" (the certificate UI of VALVIVEX.Tools.UI):
            // a test certificate with its key is put into this user's personal store, named by its thumbprint
            // (so it is taken without a dialog), and removed afterwards.
            Guarded("SÚKL certificate choice", () =>
            {
                var certificate = TestCertificate.Add("MUDr. Isin Example");
                try
                {
                    var chosen = new HostStream();
                    s.SelectSuklCertificateFromLocalStore(0, null, chosen, "Certifikát pro SÚKL", certificate.Thumbprint);
                    return (0, chosen.ToString());
                }
                finally
                {
                    TestCertificate.Remove(certificate);
                }
            });

            // Reservatic bookings (obsolete in the library, still called): the Api-Token comes from the user XML.
            var bookingUser = User.Replace("</user>", "<apikey>token-of-the-practice</apikey></user>");
            Show("Reservatic services", s.Reservatic.VratServicesStr(bookingUser, out o), o);
            Show("Reservatic reservations", s.Reservatic.VratRezervaceStr(bookingUser, "<data><service>1</service><dateFrom>2026-12-14</dateFrom><dateTo>2026-12-15</dateTo></data>", out o), o);
            Show("Reservatic without the Api-Token (refused)", s.Reservatic.VratServicesStr(User, out o), o);
            Show("ARI examination without the data root (refused)", s.ARI.ZalozVysetreniStr(User, "<vysetreni><pacientRID>1004</pacientRID></vysetreni>", out o), o);
            Show("ISCL treatments of 1001", s.ISCL.LecbaInfoStr(User, "<data><pacient><pacientrid>1001</pacientrid></pacient></data>", out o), o);
        }

        /// <summary>A call the library lets throw to the host (the COM caller sees the failure).</summary>
        static void Guarded(string job, Func<(int code, string output)> call)
        {
            try
            {
                var (code, output) = call();
                Show(job, code, output);
            }
            catch (Exception e)
            {
                Out.WriteLine($"== {job}: threw {e.GetType().Name}: {e.Message}\n");
            }
        }

        static string Value(string xml, string xpath)
        {
            var doc = new System.Xml.XmlDocument();
            try { doc.LoadXml(xml ?? ""); } catch (System.Xml.XmlException) { return ""; }
            return doc.SelectSingleNode(xpath)?.InnerText ?? "";
        }
    }
}
