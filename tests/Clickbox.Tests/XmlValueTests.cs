using Xunit;
using Xml = valvivex.clickbox.Tools.Xml;

namespace Clickbox.Tests
{
    /// <summary>The library's Xml as the jobs fill their answers: quoted values, empty elements, nested paths.</summary>
    public class XmlValueTests
    {
        [Fact]
        public void ValuesAreWrittenWhereTheyBelong()
        {
            using (var cancel = Xml.Cancel("Application", "Smlouva \"A-1\" nebyla nalezena."))
                Assert.Equal("Smlouva \"A-1\" nebyla nalezena.", cancel.SelectSingleValue("message"));

            using (var result = new Xml("<result><configSaved /><a><b><c>1</c></b></a></result>"))
            {
                result.InsertUpdateChild("configSaved", true);
                Assert.Equal(1, result.SelectNodes("/result/configSaved").Count);
                Assert.Equal("True", result.SelectSingleValue("configSaved"));

                result.InsertChild("a/b/d", 2);
                Assert.Equal("2", result.SelectSingleValue("a/b/d"));
            }
        }
    }
}
