using System.IO;
using BradelixExample;
using valvivex.bradelix;
using Xunit;

namespace Bradelix.Tests
{
    [Collection("registries")]
    public class BulkIdentificationTests
    {
        private readonly ComStarter s;

        public BulkIdentificationTests(Registries registries)
        {
            s = registries.Starter;
        }

        [Fact]
        public void BulkIdentification_FileOfPatientsIsSentAsAFormAndIdentified()
        {
            Assert.Equal(0, s.Pacient.ZalozitPacientStr(Program.Relay, "<data><jmeno>Hromadný</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1985-03-04</datumnarozeni></data>", out var r));
            string rid = Program.Value(r, "rid");
            string file = Path.Combine(Path.GetTempPath(), "ztotozneni-" + rid + ".csv");
            File.WriteAllText(file, "jmeno;prijmeni;datumnarozeni\nHromadný;Testovací;1985-03-04\nNikdo;Neznámý;1950-01-01\n");
            try
            {
                Assert.Equal(0, s.Pacient.HromadneZtotozneniZadostStr(Program.Relay, $"<data><registrovatodber>true</registrovatodber><uzivateljmenoprijmeni>Jan Lékař</uzivateljmenoprijmeni><uzivatellogin>lekar1</uzivatellogin><file>{file}</file></data>", out r));
                Assert.Contains("<ztotozneno>1</ztotozneno>", r);
                string id = Program.Value(r, "id");
                Assert.Equal(0, s.Pacient.HromadneZtotozneniVysledekStr(Program.Relay, $"<data><zadostid>{id}</zadostid></data>", out r));
                Assert.Contains($"<rid>{rid}</rid>", r);
                Assert.Contains("NEZTOTOZNEN", r);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
