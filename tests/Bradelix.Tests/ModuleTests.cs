using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BradelixExample;
using EHealthApiServer = EHealthApi.EHealthApiServer;
using NtpStandIn = EHealthApi.NtpStandIn;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using valvivex.bradelix;
using Xunit;

namespace Bradelix.Tests
{
    /// <summary>The eHealth API and NTP stand-ins and one library started as the host starts it.</summary>
    public sealed class Registries : IDisposable
    {
        public EHealthApiServer Api { get; }
        public ComStarter Starter { get; }

        /// <summary>
        /// Mono keeps the user's certificate stores and their keys under XDG_CONFIG_HOME: a folder
        /// of the tests' own, set before anything opens a store, so the user's stores stay as they were.
        /// </summary>
        public string ConfigHome { get; } = Path.Combine(Path.GetTempPath(), "bradelix-tests-" + Guid.NewGuid().ToString("N"));

        public Registries()
        {
            Directory.CreateDirectory(ConfigHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            const int port = 12491; // App.config points the direct contract of patients here
            Api = new EHealthApiServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "codelists.json"));
            Api.Start();
            Starter = Program.Start(new HostServerCore { ServerName = "127.0.0.1", ServerPort = port.ToString() });
        }

        public void Dispose()
        {
            Starter.Dispose();
            Api.Dispose();
            if (Directory.Exists(ConfigHome))
                Directory.Delete(ConfigHome, true);
        }
    }

    [CollectionDefinition("registries")]
    public class RegistriesCollection : ICollectionFixture<Registries> { }

    [Collection("registries")]
    public class ModuleTests
    {
        private const string Relay = Program.Relay;
        private readonly ComStarter s;

        public ModuleTests(Registries registries)
        {
            s = registries.Starter;
        }

        private static string Rid(ComStarter s, string jmeno)
        {
            Assert.Equal(0, s.Pacient.ZalozitPacientStr(Relay, $"<data><jmeno>{jmeno}</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1990-01-02</datumnarozeni></data>", out var r));
            return Program.Value(r, "rid");
        }

        [Fact]
        public void Patients_CreatedPatientIsFoundByRidAndByName()
        {
            string rid = Rid(s, "Karel");
            Assert.Equal(0, s.Pacient.HledatRIDStr(Relay, $"<data><rid>{rid}</rid></data>", out var r));
            Assert.Contains("<jmeno>Karel</jmeno>", r);
            Assert.Equal(0, s.Pacient.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Karel</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1990-01-02</datumnarozeni></data>", out r));
            Assert.Contains($"<rid>{rid}</rid>", r);
            Assert.Equal(0, s.Pacient.ZmenitPacientStr(Relay, $"<data><rid>{rid}</rid><kontaktniemail>karel@example.test</kontaktniemail></data>", out r));
            Assert.Equal(0, s.Pacient.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Karel</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1990-01-02</datumnarozeni></data>", out r));
            Assert.Contains("<celkem>1</celkem>", r);
            Assert.Contains("karel@example.test", r);
        }

        [Fact]
        public void MalformedRequest_IsRefusedBeforeSending()
        {
            Assert.Equal(600, s.Pacient.HledatRIDStr(Relay, Program.Broken, out var r));
            Assert.Contains("System.Xml.XmlException", r);
        }

        [Fact]
        public void WorkersAndProviders_SearchesAnswerFromTheRegistry()
        {
            Assert.Equal(0, s.Pracovnik.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Nikdo</jmeno><prijmeni>Neznámý</prijmeni><datumnarozeni>1950-01-01</datumnarozeni></data>", out var r));
            Assert.Contains("<celkem>0</celkem>", r);
            Assert.Equal(0, s.Pracovnik.HledatZamestnavatelStr(Relay, "<data><ico>12345678</ico></data>", out r));
            Assert.Contains("<celkem>2</celkem>", r);
            Assert.Equal(0, s.Poskytovatel.NastavitUrlNotifikaceStr(Relay, "<data><ico>87654321</ico><url>http://127.0.0.1/n</url></data>", out r));
            Assert.Equal(0, s.Poskytovatel.HledatIcoStr(Relay, "<data><ico>87654321</ico></data>", out r));
            Assert.Contains("<celkem>1</celkem>", r);
        }

        [Fact]
        public void CodeLists_ComeFromTheRegistry()
        {
            Assert.Equal(0, s.Ciselnik.PohlaviStr(Relay, out var r));
            Assert.Contains("<kod>M</kod>", r);
            Assert.Equal(0, s.TERMX.CiselnikStr(Relay, "<data><kod>stat</kod></data>", out r));
            Assert.Contains("<kod>CZ</kod>", r);
            Assert.Equal(0, s.Ciselnik.DruhPeceStr(Relay, out r));
            Assert.Contains("lůžková", r);
        }

        [Fact]
        public void TemporaryStorage_StoredConsignmentIsFetchedById()
        {
            Assert.Equal(0, s.Uloziste.ZasilkaUlozitStr(Relay, "<data><typ><kod>ZPRAVA</kod></typ><nazev>Zpráva z vyšetření</nazev></data>", out var r));
            string id = Program.Value(r, "id");
            Assert.Equal(0, s.Uloziste.ZasilkaStahnoutStr(Relay, $"<data><idzasilky>{id}</idzasilky></data>", out r));
            Assert.Contains("Zpráva z vyšetření", r);
        }

        [Fact]
        public void DriverAssessments_CreatedAssessmentIsFoundByRid()
        {
            string rid = Rid(s, "Řidič");
            Assert.Equal(0, s.Posudky.Ridic.ZalozitStr(Relay, $"<data><rid>{rid}</rid><druhposudku><kod>RO</kod></druhposudku></data>", out var r));
            Assert.Equal(0, s.Posudky.Ridic.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r));
            Assert.Contains("<celkem>1</celkem>", r);
        }

        [Fact]
        public void HealthRecord_BloodGroupIsStoredAndFound()
        {
            string rid = Rid(s, "Krev");
            Assert.Equal(0, s.SZZ.Emergency.KrevniSkupina.ZalozitStr(Relay, $"<data><rid>{rid}</rid><krevniskupina><kod>0-</kod></krevniskupina></data>", out var r));
            Assert.Equal(0, s.SZZ.Emergency.KrevniSkupina.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r));
            Assert.Contains("<kod>0-</kod>", r);
        }

        [Fact]
        public void AuthorisationNotificationsAndCertificates_AreAccepted()
        {
            string rid = Rid(s, "Oprávněný");
            Assert.Equal(0, s.Posudky.Ridic.ZalozitStr(Relay, $"<data><rid>{rid}</rid><krzpid>100200300</krzpid><druhposudku><kod>RO</kod></druhposudku></data>", out var r));
            string Check(string krzpId) => s.Opravneni.OveritStr(Relay, $"<data><idsluzbyez>EZ1</idsluzbyez><idtypudokumentace>T1</idtypudokumentace><opravnujiciosobarole>PACIENT</opravnujiciosobarole><opravnujiciosobahodnota>{rid}</opravnujiciosobahodnota><opravnenaosobarole>LEKAR</opravnenaosobarole><opravnenaosobahodnota>{krzpId}</opravnenaosobahodnota></data>", out r) + r;
            Assert.Contains("<opravneno>true</opravneno>", Check("100200300"));
            Assert.Contains("<opravneno>false</opravneno>", Check("100200301"));
            Assert.Equal(0, s.Notifikace.OdeslatStr(Relay, "<data><kanal>EMAIL</kanal><sablona>PRIPOMINKA</sablona></data>", out r));
            Assert.Contains("<sablona>PRIPOMINKA</sablona>", r);
            Assert.Equal(0, s.EZCA2.Sluzby.PreregistrovatStr(Relay, "<data><iczid>99999999</iczid><nazevsluzby>Ordinace</nazevsluzby></data>", out r));
            Assert.Contains("<iczId>99999999</iczId>", r);
        }

        [Fact]
        public void CertificateWorkflow_IssuedCertificateIsDownloadedUnderItsPassword()
        {
            Assert.True(s.EZCA2.Sluzby.VystavitCertifikatStr(Relay, "<data><nazevsluzby>Ordinace Test</nazevsluzby><heslo>Tajne1</heslo></data>", out var r));
            string file = Program.Value(r, "souborCesta").Replace('\\', '/');
            var certificate = new X509Certificate2(File.ReadAllBytes(file), "Tajne1");
            Assert.Equal(Program.Value(r, "hash"), certificate.Thumbprint.ToLowerInvariant());
            Assert.True(certificate.HasPrivateKey);
        }

        [Fact]
        public void EReferrals_UnknownReferralGivesTheRegistrysError()
        {
            Assert.Equal(0, s.Zadanka.VyhledatStr(Relay, "<data><rid>1234567890</rid></data>", out var r));
            Assert.Equal(404, s.Zadanka.StornovatStr(Relay, "<data><id>11111111-2222-3333-4444-555555555555</id><verzezaznamu>1</verzezaznamu></data>", out r));
            Assert.Contains("ZAZNAM_NENALEZEN", r);
        }

        [Fact]
        public void AsyncCall_IsPickedUpByItsUuid()
        {
            string rid = Rid(s, "Asynchronní");
            string uuid = s.Pacient.Async.HledatRIDStr(Relay, $"<data><rid>{rid}</rid></data>");
            string picked = null;
            for (int i = 0; i < 100 && !s.PickupMessageStr(uuid, out picked); i++) Thread.Sleep(100);
            Assert.Contains("service=\"KRP_HLEDAT_RID\"", picked);
            Assert.Contains(rid, picked);
        }

        [Fact]
        public void EveryServiceEntryHasExactlyOneExecutor()
        {
            var assembly = typeof(ComStarter).Assembly;
            var executor = assembly.GetType("valvivex.bradelix.Interfaces.IServiceExecutor");
            var services = assembly.GetType("valvivex.bradelix.Modules.ServicesEnum");
            var all = assembly.GetTypes().Where(t => t.GetInterfaces().Contains(executor) && !t.IsAbstract && !t.ContainsGenericParameters)
                .Select(Activator.CreateInstance).ToList();
            var isMain = executor.GetMethod("IsMain");
            var wrong = Enum.GetValues(services).Cast<object>()
                .Where(v => all.Count(e => (bool)isMain.Invoke(e, new[] { v })) != 1)
                .ToList();
            Assert.Empty(wrong);
        }

        // Wait-form settings of the config and the items of a claim on a patient's data.

        [Fact]
        public void WaitFormConfig_CancelButtonIsReadFromTheConfig()
        {
            Assert.False(new ContractConfig("<config><waitform><show>true</show><cancelbutton>false</cancelbutton></waitform></config>").ConfigServer.WaitForm.CancelButton);
            Assert.True(new ContractConfig("<config><waitform><show>true</show></waitform></config>").ConfigServer.WaitForm.CancelButton);
        }

        [Fact]
        public void PatientDataClaim_ItemsWithTheirDocumentsAreSent()
        {
            Assert.Equal(0, s.Pacient.ReklamujUdajStr(Relay, "<data><popisreklamace>Chybné číslo dokladu</popisreklamace><polozkyreklamace><jmeno>Jan</jmeno><doklady><cislo>123456789</cislo><typdokladu>OP</typdokladu></doklady></polozkyreklamace></data>", out var r));
            Assert.Contains("<cislo>123456789</cislo>", r);
            Assert.Contains("<typDokladu>OP</typDokladu>", r);
        }
    }

    [Collection("registries")]
    public class ConnectionTests
    {
        private readonly Registries registries;

        public ConnectionTests(Registries registries)
        {
            this.registries = registries;
        }

        [Fact]
        public void ClockCheck_RefusesAClockOutOfRange()
        {
            Assert.False(ClockProbe.Check(3600, out var r));
            Assert.Contains("DateTimeSynchroni", r);
            Assert.True(ClockProbe.Check(0, out r));
        }

        [Fact]
        public void DirectConnection_CertificateFromThePersonalStoreSignsTheTokenOfTheCall()
        {
            // The practice's certificate with its key in the personal store, as certmgr puts it there.
            string pfx = Path.Combine(registries.ConfigHome, "direct.pfx");
            string thumbprint = SelfSigned(pfx, "heslo");
            var certmgr = new ProcessStartInfo("certmgr", $"-add -c -p heslo My \"{pfx}\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            certmgr.EnvironmentVariables["XDG_CONFIG_HOME"] = registries.ConfigHome;
            using (var process = Process.Start(certmgr))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
            }
            try
            {
                // App.config points the direct patients contract (serverid 0) at the stand-in,
                // which takes the module's own path only with a Bearer token from its token endpoint.
                string Direct(string hash) => Program.Custom.Replace("<hash></hash>", $"<hash>{hash}</hash>");
                var s = registries.Starter;
                Assert.Equal(0, s.Pacient.ZalozitPacientStr(Direct(thumbprint), "<data><jmeno>Přímý</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1990-01-02</datumnarozeni></data>", out var r));
                string rid = Program.Value(r, "rid");
                Assert.Equal(0, s.Pacient.HledatRIDStr(Direct(thumbprint), $"<data><rid>{rid}</rid></data>", out r));
                Assert.Contains("<jmeno>Přímý</jmeno>", r);

                Assert.NotEqual(0, s.Pacient.HledatRIDStr(Direct(new string('0', 40)), $"<data><rid>{rid}</rid></data>", out r));
                Assert.Contains("není vybrán certifikát", r);
            }
            finally
            {
                Directory.Delete(Path.Combine(registries.ConfigHome, ".mono"), true);
            }
        }

        private static string SelfSigned(string file, string password)
        {
            // Mono loads no key whose private exponent or CRT value starts with a 00 byte (its store lists the
            // certificate without it): a new key while one does.
            RSAParameters key;
            do key = new RSACryptoServiceProvider(2048).ExportParameters(true);
            while (new[] { key.D, key.DP, key.DQ, key.InverseQ }.Any(n => n[0] == 0));
            var keys = DotNetUtilities.GetRsaKeyPair(key);
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(new X509Name("CN=Bradelix tests direct connection"));
            generator.SetSubjectDN(new X509Name("CN=Bradelix tests direct connection"));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(1));
            generator.SetPublicKey(keys.Public);
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
            var store = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().SetUseDerEncoding(true).Build(); // certmgr reads DER only
            store.SetKeyEntry("ordinace", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(keys.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(certificate) });
            using (var stream = File.Create(file))
                store.Save(stream, password.ToCharArray(), new SecureRandom());
            return new X509Certificate2(certificate.GetEncoded()).Thumbprint;
        }
    }

    /// <summary>
    /// The clock check in an application domain of its own: it runs once per process and reads
    /// the NTP server from the configuration file of the tests.
    /// </summary>
    public class ClockProbe : MarshalByRefObject
    {
        public const int NtpPort = 12492; // App.config points the clock check here

        public static bool Check(double offsetSeconds, out string response)
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = typeof(ClockProbe).Assembly.Location + ".config",
            };
            // The domain is left to the end of the run: unloading it would abort the library's
            // background threads.
            AppDomain domain = AppDomain.CreateDomain("clock" + offsetSeconds, null, setup);
            using (new NtpStandIn(NtpPort, offsetSeconds))
            {
                var probe = (ClockProbe)domain.CreateInstanceAndUnwrap(typeof(ClockProbe).Assembly.FullName, typeof(ClockProbe).FullName);
                return probe.Run(out response);
            }
        }

        public bool Run(out string response)
        {
            return new ComStarter().CheckDateTimeStr(Program.Custom, out response);
        }
    }
}
