using valvivex.clickbox;
using Xunit;
using Xml = valvivex.clickbox.Tools.Xml;

namespace Clickbox.Tests
{
    /// <summary>The institution as the jobs load it from the server's item and save it for the host.</summary>
    public class InstitutionTests
    {
        [Fact]
        public void ActivationDateAndActiveFlagComeBackAfterSaveAndLoad()
        {
            var withDate = new Institution();
            Assert.True(withDate.Load(new Xml("<item><lifeactivationdate>2024-05-02T10:00:00</lifeactivationdate><active>true</active></item>")));
            var withDateAgain = new Institution();
            Assert.True(withDateAgain.Load(withDate.Save()));
            Assert.Equal("2024-05-02T10:00:00", withDateAgain.LifeActivationDate);
            Assert.True(withDateAgain.Active);

            var noDate = new Institution();
            Assert.True(noDate.Load(new Xml("<item><active>true</active></item>")));
            var noDateAgain = new Institution();
            Assert.True(noDateAgain.Load(noDate.Save()));
            Assert.Null(noDateAgain.LifeActivationDate);
            Assert.True(noDateAgain.Active);
        }
    }
}
