using BradelixExample;
using valvivex.bradelix;
using Xunit;

namespace Bradelix.Tests
{
    [Collection("registries")]
    public class MedicinalProductsTests
    {
        private readonly ComStarter s;

        public MedicinalProductsTests(Registries registries)
        {
            s = registries.Starter;
        }

        [Fact]
        public void MedicinalProducts_SearchFindsTheStoredRecordAndFilesNone()
        {
            Assert.Equal(0, s.Pacient.ZalozitPacientStr(Program.Relay, "<data><jmeno>Léčený</jmeno><prijmeni>Testovací</prijmeni><datumnarozeni>1970-06-07</datumnarozeni></data>", out var r));
            string rid = Program.Value(r, "rid");
            Assert.Equal(0, s.SZZ.LecivePripravky.ZalozitStr(Program.Relay, $"<data><rid>{rid}</rid><davkovani>1-0-1</davkovani></data>", out r));
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(0, s.SZZ.LecivePripravky.VyhledatStr(Program.Relay, $"<data><rid>{rid}</rid></data>", out r));
                Assert.Contains("<celkem>1</celkem>", r);
            }
        }
    }
}
