// Example of the host's part for 012 bradelix. Start the eHealth API stand-in first
// (mono stubs/EHealthApi/bin/Debug/EHealthApi.exe), then: mono BradelixExample.exe [host] [port] [http|https]
// (through the vendor-server stand-in: 127.0.0.1 12343 https).
// The host hands the library its initialise document and its server core service (pointing at
// the vendor server, or straight at the stand-in, which takes the relayed "/bradelix/..." paths),
// then calls each module's jobs; App.config points the clock check at the NTP stand-in.
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using valvivex.bradelix;

namespace BradelixExample
{
    public static class Program
    {
        // Relay mode (serverid 3): the calls go through the vendor server, no certificate needed.
        public const string Relay = "<config><serverid>3</serverid><ico>12345678</ico><sslcertifikat><hash></hash></sslcertifikat><waitform><show>false</show></waitform></config>";
        // Own server settings (serverid 0): only the clock check uses it here (NTP by App.config).
        public const string Custom = "<config><serverid>0</serverid><ico>12345678</ico><sslcertifikat><hash></hash></sslcertifikat><waitform><show>false</show></waitform></config>";
        // A request that is not well-formed XML: the library refuses it before sending.
        public const string Broken = "<data><rid>7001010001</data>";

        public static int Main(string[] args)
        {
            var core = new HostServerCore { ServerName = args.Length > 0 ? args[0] : "127.0.0.1", ServerPort = args.Length > 1 ? args[1] : "12391", ServerSchema = args.Length > 2 ? args[2] : "http" };
            using (var s = Start(core))
            {
                Console.WriteLine("== GetVersion: " + ComStarterCore.GetVersion());
                Console.WriteLine("== CheckDateTime: " + s.CheckDateTimeStr(Custom, out var r) + Environment.NewLine + r);

                // Patients (KRP)
                Call("Pacient.ZalozitPacient", s.Pacient.ZalozitPacientStr(Relay, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><datumnarozeni>1980-05-17</datumnarozeni><pohlavi>M</pohlavi></data>", out r), r);
                string rid = Value(r, "rid");
                Call("Pacient.HledatRID", s.Pacient.HledatRIDStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("Pacient.HledatJmenoPrijmeniDatumNarozeni", s.Pacient.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><datumnarozeni>1980-05-17</datumnarozeni></data>", out r), r);
                Call("Pacient.ZmenitPacient", s.Pacient.ZmenitPacientStr(Relay, $"<data><rid>{rid}</rid><kontaktniemail>jan.novak@example.test</kontaktniemail></data>", out r), r);
                Call("Pacient.HledatJmenoPrijmeniDatumNarozeni (po změně)", s.Pacient.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><datumnarozeni>1980-05-17</datumnarozeni></data>", out r), r);
                Call("Pacient.HledatRID (chybné XML)", s.Pacient.HledatRIDStr(Relay, Broken, out r), r);
                Call("Pacient.GenerovatDocasnyRid", s.Pacient.GenerovatDocasnyRidStr(Relay, "<data><pocet>2</pocet></data>", out r), r);
                Call("Pacient.GenerovatDocasnyRid (chybné XML)", s.Pacient.GenerovatDocasnyRidStr(Relay, Broken, out r), r);

                // Workers (KRZP) and providers (KRPZS)
                Call("Pracovnik.HledatJmenoPrijmeniDatumNarozeni", s.Pracovnik.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Eva</jmeno><prijmeni>Malá</prijmeni><datumnarozeni>1975-02-03</datumnarozeni></data>", out r), r);
                Call("Pracovnik.HledatZamestnavatel", s.Pracovnik.HledatZamestnavatelStr(Relay, "<data><ico>12345678</ico></data>", out r), r);
                Call("Pracovnik.HledatKrzp (chybné XML)", s.Pracovnik.HledatKrzpStr(Relay, Broken, out r), r);
                Call("Poskytovatel.NastavitUrlNotifikace", s.Poskytovatel.NastavitUrlNotifikaceStr(Relay, "<data><ico>12345678</ico><url>http://127.0.0.1/notifikace</url></data>", out r), r);
                Call("Poskytovatel.HledatIco", s.Poskytovatel.HledatIcoStr(Relay, "<data><ico>12345678</ico></data>", out r), r);
                Call("Poskytovatel.HledatNazev (chybné XML)", s.Poskytovatel.HledatNazevStr(Relay, Broken, out r), r);

                // Code lists
                Call("Ciselnik.Pohlavi", s.Ciselnik.PohlaviStr(Relay, out r), r);
                Call("Ciselnik.Stat", s.Ciselnik.StatStr(Relay, out r), r);
                Call("Ciselnik.DruhPece", s.Ciselnik.DruhPeceStr(Relay, out r), r);
                Call("Pacient.Ciselnik.ZdravotniPojistovna", s.Pacient.Ciselnik.ZdravotniPojistovnaStr(Relay, out r), r);

                // Temporary storage (DU)
                Call("Uloziste.ZasilkaUlozit", s.Uloziste.ZasilkaUlozitStr(Relay, "<data><typ><kod>ZPRAVA</kod></typ><nazev>Propouštěcí zpráva</nazev><pacient>" + rid + "</pacient></data>", out r), r);
                string idZasilky = Value(r, "id");
                Call("Uloziste.ZasilkaStahnout", s.Uloziste.ZasilkaStahnoutStr(Relay, $"<data><idzasilky>{idZasilky}</idzasilky></data>", out r), r);
                Call("Uloziste.ZasilkaUlozit (druhá)", s.Uloziste.ZasilkaUlozitStr(Relay, "<data><typ><kod>ZPRAVA</kod></typ><nazev>Laboratorní výsledky</nazev><pacient>" + rid + "</pacient></data>", out r), r);
                foreach (string den in new[] { DateTime.Today.ToString("yyyy-MM-dd"), "2000-01-01" })
                    Call("Uloziste.ZasilkaVyhledat " + den, s.Uloziste.ZasilkaVyhledatStr(Relay, $"<data><datumod>{den}</datumod><datumdo>{den}</datumdo></data>", out r), r);
                Call("Uloziste.ZasilkaVyhledat (chybné XML)", s.Uloziste.ZasilkaVyhledatStr(Relay, Broken, out r), r);

                // Driver assessments (ELP)
                Call("Posudky.Ciselnik.Obsah", s.Posudky.Ciselnik.ObsahStr(Relay, "<data><kod>ridicskeskupiny</kod></data>", out r), r);
                Call("Posudky.Ridic.Zalozit", s.Posudky.Ridic.ZalozitStr(Relay, $"<data><rid>{rid}</rid><krzpid>100200300</krzpid><druhposudku><kod>RO</kod></druhposudku><datumvystaveni>2026-12-01</datumvystaveni></data>", out r), r);
                Call("Posudky.Ridic.Vyhledat", s.Posudky.Ridic.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("Posudky.Ridic.Nacist (chybné XML)", s.Posudky.Ridic.NacistStr(Relay, Broken, out r), r);

                // Authorisation check (KRO): the doctor who made the patient's assessment, then a colleague
                // with no record of the patient; notifications (SN) to the patient and to the colleague
                foreach (string krzpId in new[] { "100200300", "100200301" })
                    Call("Opravneni.Overit " + krzpId, s.Opravneni.OveritStr(Relay, "<data><kod>ZADANKA</kod><idsluzbyez>EZ1</idsluzbyez><idtypudokumentace>T1</idtypudokumentace><opravnujiciosobarole>PACIENT</opravnujiciosobarole><opravnujiciosobahodnota>" + rid + "</opravnujiciosobahodnota><opravnenaosobarole>LEKAR</opravnenaosobarole><opravnenaosobahodnota>" + krzpId + "</opravnenaosobahodnota></data>", out r), r);
                Call("Opravneni.Overit (chybné XML)", s.Opravneni.OveritStr(Relay, Broken, out r), r);
                Call("Notifikace.Odeslat", s.Notifikace.OdeslatStr(Relay, $"<data><kanal>EMAIL</kanal><sablona>PRIPOMINKA</sablona><prijemce><id>{rid}</id><typ>PACIENT</typ><emial>jan.novak@example.test</emial></prijemce></data>", out r), r);
                Call("Notifikace.Odeslat (pracovník)", s.Notifikace.OdeslatStr(Relay, "<data><kanal>EMAIL</kanal><sablona>ZPRAVA</sablona><prijemce><id>100200301</id><typ>PRACOVNIK</typ><emial>petr.dvorak@example.test</emial></prijemce></data>", out r), r);
                Call("Notifikace.KanalyKatalog", s.Notifikace.KanalyKatalogStr(Relay, "<data><kod>EMAIL</kod></data>", out r), r);
                foreach (string prijemce in new[] { rid, "100200301", "100200399" })
                    Call("Notifikace.Vyhledat " + prijemce, s.Notifikace.VyhledatStr(Relay, $"<data><idprijemce>{prijemce}</idprijemce></data>", out r), r);
                foreach (string sablona in new[] { "", "ZPRAVA", "NEZNAMA" })
                    Call("Notifikace.SablonyKatalog " + sablona, s.Notifikace.SablonyKatalogStr(Relay, $"<data><kod>{sablona}</kod></data>", out r), r);
                Call("Notifikace.Vyhledat (chybné XML)", s.Notifikace.VyhledatStr(Relay, Broken, out r), r);

                // Terminology server (TermX)
                Call("TERMX.Seznam", s.TERMX.SeznamStr(Relay, null, out r), r);
                Call("TERMX.Ciselnik", s.TERMX.CiselnikStr(Relay, "<data><kod>stat</kod></data>", out r), r);
                Call("TERMX.Ciselnik (chybné XML)", s.TERMX.CiselnikStr(Relay, Broken, out r), r);

                // E-referrals (eZadanka)
                Call("Zadanka.Vyhledat", s.Zadanka.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("Zadanka.Stornovat (neexistující)", s.Zadanka.StornovatStr(Relay, "<data><id>11111111-2222-3333-4444-555555555555</id><verzezaznamu>1</verzezaznamu><duvodstornazadanky><kod>CHYBA</kod></duvodstornazadanky></data>", out r), r);
                Call("Zadanka.Vyhledat (chybné XML)", s.Zadanka.VyhledatStr(Relay, Broken, out r), r);

                // Certificate authority (EZCA2)
                Call("EZCA2.Sluzby.Seznam", s.EZCA2.Sluzby.SeznamStr(Relay, "<data><externiid>12345678</externiid><typseznamu>PLATNE</typseznamu></data>", out r), r);
                Call("EZCA2.Sluzby.Preregistrovat", s.EZCA2.Sluzby.PreregistrovatStr(Relay, "<data><iczid>12345678</iczid><seriovecislo>0A1B2C</seriovecislo><nazevsluzby>Ordinace</nazevsluzby></data>", out r), r);
                // Issuing a certificate: request, state polling, detail and download, under the
                // library's wait dialog (a display is needed: xvfb-run under Linux).
                Console.WriteLine("== EZCA2.Sluzby.VystavitCertifikat: " + s.EZCA2.Sluzby.VystavitCertifikatStr(Relay, "<data><nazevsluzby>Ordinace Novák</nazevsluzby><heslo>Heslo123</heslo><subjekt><externiid>12345678</externiid></subjekt></data>", out r));
                Console.WriteLine(r);
                // Certificate picker: the practice puts the issued certificate with its key into its personal
                // store (under Mono as certmgr imports the PKCS#12 file); the library's picker lists it and this
                // example presses OK for the user, then takes certificate and key out of the store again.
                string pfx = Value(r, "souborCesta")?.Replace('\\', '/');
                var issued = pfx != null && System.IO.File.Exists(pfx) ? new X509Certificate2(pfx, "Heslo123") : null;
                if (issued != null)
                    Process.Start(new ProcessStartInfo("certmgr", $"-add -c -p Heslo123 My \"{pfx}\"") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
                using (new System.Threading.Timer(_ => PressOk(), null, 1500, 500))
                    s.Certificate.SelectCertificateFromLocalStoregeStr(0, null, out r);
                Console.WriteLine("== Certificate.SelectCertificateFromLocalStorage");
                Console.WriteLine(r);
                if (issued != null)
                    using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                    {
                        store.Open(OpenFlags.ReadWrite);
                        store.Remove(issued);
                        // Mono keeps the key in .mono/keypairs, in the file that holds its modulus.
                        string modulus = Convert.ToBase64String(issued.GetRSAPublicKey().ExportParameters(false).Modulus);
                        string keypairs = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
                        foreach (string file in System.IO.Directory.Exists(keypairs) ? System.IO.Directory.GetFiles(keypairs, "*.xml") : new string[0])
                            if (System.IO.File.ReadAllText(file).Contains(modulus)) System.IO.File.Delete(file);
                    }
                Console.WriteLine("== EZCA2.Sluzby.VystavitCertifikat (druhý): " + s.EZCA2.Sluzby.VystavitCertifikatStr(Relay, "<data><nazevsluzby>Ordinace Novák 2</nazevsluzby><heslo>Heslo123</heslo><subjekt><externiid>12345678</externiid></subjekt></data>", out r));
                foreach (string externiId in new[] { "12345678", "99999999" })
                    Call("EZCA2.Sluzby.Seznam " + externiId, s.EZCA2.Sluzby.SeznamStr(Relay, $"<data><externiid>{externiId}</externiid><typseznamu>PLATNE</typseznamu></data>", out r), r);
                Call("EZCA2.Sluzby.Seznam (chybné XML)", s.EZCA2.Sluzby.SeznamStr(Relay, Broken, out r), r);

                // Asynchronous call and its pickup
                string uuid = s.Pacient.Async.HledatRIDStr(Relay, $"<data><rid>{rid}</rid></data>");
                Console.WriteLine("== Pacient.Async.HledatRID: " + uuid);
                string picked = null;
                for (int i = 0; i < 50 && !s.PickupMessageStr(uuid, out picked); i++) Thread.Sleep(100);
                Console.WriteLine("== PickupMessage: " + picked);

                // Health record: emergency data, prevention, screening (SZZ). Last: in production each call
                // is also reported to the vendor server's audit log, three seconds after the call.
                Call("SZZ.Emergency.KrevniSkupina.Zalozit", s.SZZ.Emergency.KrevniSkupina.ZalozitStr(Relay, $"<data><rid>{rid}</rid><krevniskupina><kod>A+</kod></krevniskupina><ico>12345678</ico><krzpid>100200300</krzpid></data>", out r), r);
                Call("SZZ.Emergency.Alergie.Zalozit", s.SZZ.Emergency.Alergie.ZalozitStr(Relay, $"<data><rid>{rid}</rid><nazev>Penicilin</nazev><alergen><kod>PNC</kod></alergen><ico>12345678</ico><krzpid>100200300</krzpid></data>", out r), r);
                foreach (string pacient in new[] { rid, "1234567890" })
                    Call("SZZ.Emergency.Nacist " + pacient, s.SZZ.Emergency.NacistStr(Relay, $"<data><rid>{pacient}</rid></data>", out r), r);
                Call("SZZ.Emergency.KrevniSkupina.Vyhledat", s.SZZ.Emergency.KrevniSkupina.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("SZZ.Prevence.Vyhledat", s.SZZ.Prevence.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("SZZ.Screening.Vyhledat", s.SZZ.Screening.VyhledatStr(Relay, $"<data><rid>{rid}</rid></data>", out r), r);
                Call("SZZ.Emergency.KrevniSkupina.Vyhledat (chybné XML)", s.SZZ.Emergency.KrevniSkupina.VyhledatStr(Relay, Broken, out r), r);
            }
            return 0;
        }

        public static ComStarter Start(HostServerCore core)
        {
            var starter = new ComStarter();
            var doc = new XmlDocument();
            doc.LoadXml($"<initializeDoc><AisDbid>{core.AisDbId}</AisDbid><ServerName>{core.ServerName}</ServerName><ServerPort>{core.ServerPort}</ServerPort><NetType>0</NetType><aisDb><aisType>{core.AisType}</aisType><aisUrl>{core.AisUrl}</aisUrl></aisDb></initializeDoc>");
            starter.Initialize(doc.DocumentElement);
            starter.SetServerCoreService(core);
            return starter;
        }

        public static void Call(string job, int code, string response)
        {
            Console.WriteLine($"== {job}: {code}");
            Console.WriteLine(response);
        }

        // What the user does in the picker: the first certificate, OK.
        private static void PressOk()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.BeginInvoke(new Action(() =>
                {
                    var list = form.Controls.OfType<ListView>().FirstOrDefault();
                    if (list != null && list.Items.Count > 0) list.Items[0].Selected = true;
                    (form.AcceptButton as Button)?.PerformClick();
                }));
        }

        // First value of an element in an XML answer.
        public static string Value(string xml, string element)
        {
            var m = Regex.Match(xml ?? "", $"<{element}>([^<]*)</{element}>");
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
