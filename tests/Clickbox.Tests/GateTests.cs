using System;
using valvivex.clickbox;
using valvivex.lib.CustomerData;
using valvivex.lib.Token;
using Xunit;

namespace Clickbox.Tests
{
    /// <summary>The licence gates: a token service without licence is not taken, and the tariff change needs the licence's ids.</summary>
    [Collection("clickbox")]
    public class GateTests
    {
        private readonly ClickboxServer server;

        public GateTests(ClickboxServer server)
        {
            this.server = server;
        }

        [Fact]
        public void TokenServiceWithoutLicenceIsNotTaken()
        {
            server.Starter.SetTokenService(new NoLicenceTokenService());
            Assert.Null(ComStarter.TokenService);
            Assert.Null(ComStarter.Token);
        }

        [Fact]
        public void TariffChangeWithoutTheLicencesIdsIsRefused()
        {
            ComStarter.ShowErrorRequested = false;
            try
            {
                var refused = Assert.Throws<ApplicationException>(() => server.Starter.ZmenaTarifuStr(ClickboxServer.User, "<data />", out string output));
                Assert.Contains("potřebné elementy", refused.Message);
            }
            finally
            {
                ComStarter.ShowErrorRequested = true;
            }
        }

        private sealed class NoLicenceTokenService : ITokenService
        {
            public ILicenceInfo LicenceInfo { get; set; } = new NoLicence();
            public string DejToken(bool productionServer = true) => "<x><token>not-a-licence</token></x>";
            public string VyzadejToken(bool productionServer = true) => null;
            public TokenStatus Validate(string token, bool productionServer = true) => default(TokenStatus);
            public raldezo.Tokeny.ITokenReader Parse(string token) => null;
        }

        private sealed class NoLicence : ILicenceInfo
        {
            public string CustomerID { get; set; }
            public string Serial => null;
            public string Licence => null;
            public string LsmClid => null;
        }
    }
}
