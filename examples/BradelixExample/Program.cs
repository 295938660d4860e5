// Example of the host's part for 012 bradelix. Start the eHealth API stand-in first
// (mono stubs/EHealthApi/bin/Debug/EHealthApi.exe), then: mono BradelixExample.exe [host] [port].
// The host hands the library its initialise document and its server core service (pointing at
// the vendor server, or straight at the stand-in, which takes the relayed "/bradelix/..." paths).
using System;
using System.Xml;
using valvivex.bradelix;

namespace BradelixExample
{
    public static class Program
    {
        // Relay mode (serverid 3): the calls go through the vendor server, no certificate needed.
        public const string Relay = "<config><serverid>3</serverid><ico>12345678</ico><sslcertifikat><hash></hash></sslcertifikat><waitform><show>false</show></waitform></config>";

        public static int Main(string[] args)
        {
            var core = new HostServerCore { ServerName = args.Length > 0 ? args[0] : "127.0.0.1", ServerPort = args.Length > 1 ? args[1] : "12391" };
            using (var starter = Start(core))
            {
                Call("Pacient.ZalozitPacient", starter.Pacient.ZalozitPacientStr(Relay, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><datumnarozeni>1980-05-17</datumnarozeni><pohlavi>M</pohlavi></data>", out var r), r);
                Call("Pacient.HledatJmenoPrijmeniDatumNarozeni", starter.Pacient.HledatJmenoPrijmeniDatumNarozeniStr(Relay, "<data><jmeno>Jan</jmeno><prijmeni>Novák</prijmeni><datumnarozeni>1980-05-17</datumnarozeni></data>", out r), r);
                Call("Pacient.HledatRID (chybné XML)", starter.Pacient.HledatRIDStr(Relay, "<data><rid>7001010001</data>", out r), r);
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
    }
}
