/*
 * Production contract using https on port 443 with a fixed host and token endpoint. Its
 * Authorization is a Bearer JWT built from the client certificate and the configuration, and it
 * reports server id 1.
 */
using valvivex.bradelix.Common.JWT;
using valvivex.bradelix.interfaces;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.ServerClient.Production
{
    [ComVisible(false)]
    public class BradelixServerContract_PRD : BradelixContract
    {

        public override string ServerSchema { get; set; } = "https";
        public override string ServerHost { get; set; } = "api.bradelix.gov.cz";
        public override string ServerPort { get; set; } = "443";

        /// <summary>
        /// The token helper is called on every read of Authorization, with 120 as its last
        /// argument.
        /// </summary>
        public override string Authorization { get => $"Bearer {JwtTokenHelper.GetJWTToken(SslCertificate, Config, 120)}"; }
        public override string X_VALVIVEX_INVOKE { get; } = "1";
        public override string JwtAuthServer { get; set; } = "https://jsuint-auth-ez.bradelix.cz/connect/token";
        public override int ServerId
        {
            get => 1;
        }

        public override IServerContract GetContract(IContractConfig config)
        {
            // Unlike the base, keeps its own host and port instead of taking them from
            // ComStarterCore.
            Config = config;
            return this;
        }
    }
}
