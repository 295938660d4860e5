/*
 * Obtains an access token, taken from ComStarter or else fetched from its token service, and
 * parses it into a reader that exposes account identifiers and marketing attributes.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.clickbox.Tools;
using valvivex.lib.Token;
using raldezo.Tokeny;

namespace valvivex.clickbox.Classes
{
    [ComVisible(false)]
    public class TokenWrapper : IDisposable
    {
        public string Token { get; private set; } = ComStarter.Token;
        private ITokenService _tokenService { get; set; } = ComStarter.TokenService;

        public ITokenReader Reader { get; private set; }
        public String CorporateAccountSapId => Reader?.CorporateAccountSapId;
        public String TenatAccountSapId => Reader?.TenantSapId;

        public TokenWrapper(bool fromProductionServer = true)
        {
            Token = ComStarter.Token;
            // An empty stored token triggers a fetch with fromProductionServer passed through;
            // parsing happens only when some token was obtained.
            if (Token.IsNullOrEmpty())
                Token = ComStarter.TokenService?.DejToken(fromProductionServer);
            if (!Token.IsNullOrEmpty())
                Reader = _tokenService?.Parse(Token);
        }

        public void Dispose()
        {
            _tokenService = null;
            Reader = null;
        }

        public string GetMarketingAttribute(string marketingAttributeName)
        {
            // Parses lazily when the constructor had no token to parse; after Dispose both the
            // service and the reader are gone, so the result is null.
            if (Reader == null)
                Reader = _tokenService?.Parse(Token);

            return Reader?.FindMarketingAttribute(marketingAttributeName)?.Value;
        }
    }
}
