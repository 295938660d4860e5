using Xunit;
using Ares = valvivex.clickbox.dto.ares.Ares;
using Xml = valvivex.clickbox.Tools.Xml;

namespace Clickbox.Tests
{
    /// <summary>The company-registry answer as the ARES look-up reads it.</summary>
    public class AresTests
    {
        [Fact]
        public void EachAnswerCountsItsOwnRecord()
        {
            var found = new Ares(new Xml("<result><ico>25596641</ico><nazev>Ordinace Příklad s.r.o.</nazev></result>"));
            var empty = new Ares(new Xml("<result />"));
            Assert.Equal(1, found.Count);
            Assert.Equal(0, empty.Count);
            Assert.Equal(25596641, found.AresOdpoved.Zaznam.Ico);
        }
    }
}
