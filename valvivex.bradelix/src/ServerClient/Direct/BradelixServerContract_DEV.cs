/*
 * Development base for the Bradelix direct contracts. The module developer contracts in this
 * namespace that derive from it override only Module, AuditLogRequired and ServerPath, so they
 * share this endpoint, token endpoint and ServerId -1.
 */
using valvivex.bradelix.Common.JWT;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class BradelixServerContract_DEV : BradelixServerContract
    {
        /// <summary>
        /// Expression-bodied, so every read calls GetJWTToken again with the certificate, Config
        /// and 300 and prefixes "Bearer "; nothing is cached here.
        /// </summary>
        public override string Authorization => "Bearer " + JwtTokenHelper.GetJWTToken(SslCertificate, Config, 300);

        public override int ServerId => -1;

        public override string ServerSchema { get; set; } = "https";
        public override string ServerHost { get; set; } = "gwy-ext-sec-t2.bradelix.cz";
        public override string ServerPort { get; set; } = "443";

        /// <summary>
        /// Get-only with an initializer, so subclasses can replace this value only by overriding
        /// it, not by assigning it.
        /// </summary>
        public override string X_VALVIVEX_INVOKE { get; } = "-3";

        public override string JwtAuthServer { get; set; } = "https://jsuint-auth-t2.bradelix.cz/connect/token";

        public override int InternalServerId { get; set; } = -1;
    }
}
