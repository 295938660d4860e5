/*
 * Production base for the Bradelix direct contracts. It reports ServerId, InternalServerId and
 * X_VALVIVEX_INVOKE as 1. The module production contracts inherit it unchanged, and the custom
 * contracts replace the endpoint and ServerId but keep the rest.
 */
using valvivex.bradelix.Common.JWT;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class BradelixServerContract_PRD : BradelixServerContract
    {
        /// <summary>
        /// Every read builds a new header value by calling GetJWTToken with the certificate, Config
        /// and 300; callers that read it twice make two calls.
        /// </summary>
        public override string Authorization => "Bearer " + JwtTokenHelper.GetJWTToken(SslCertificate, Config, 300);

        public override int ServerId => 1;

        public override string ServerSchema { get; set; } = "https";
        public override string ServerHost { get; set; } = "api.bradelix.gov.cz";
        public override string ServerPort { get; set; } = "443";

        public override string X_VALVIVEX_INVOKE { get; } = "1";

        public override string JwtAuthServer { get; set; } = "https://jsuint-auth-ez.bradelix.cz/connect/token";

        /// <summary>
        /// Custom contracts override ServerId to 0 but inherit this InternalServerId of 1.
        /// </summary>
        public override int InternalServerId { get; set; } = 1;
    }
}
