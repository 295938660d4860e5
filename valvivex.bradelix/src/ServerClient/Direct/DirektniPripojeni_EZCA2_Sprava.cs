/*
 * Contracts for the EZCA2_SPRAVA module on the ezca2Certifikaty/api/v1 path. The developer and
 * production contracts inherit endpoint and token settings from their bases, and neither reads an
 * audit-log setting. The custom contract reads schema, host, port, path and token endpoint from
 * EZCA2_Sprava_* keys. Each key has a fixed fallback, and the contract reports ServerId 0 and
 * X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class EZCA2_Sprava_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.EZCA2_SPRAVA;

        /// <summary>
        /// No initializer and no configuration key, so the flag is false until a caller assigns it;
        /// the production contract below behaves the same way.
        /// </summary>
        public override bool AuditLogRequired { get; set; }

        private string _serverPath = "ezca2Certifikaty/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class EZCA2_Sprava_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.EZCA2_SPRAVA;

        /// <summary>
        /// Returns 0; InternalServerId and Authorization still come from the production base.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("EZCA2_Sprava_Schema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("EZCA2_Sprava_Host", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("EZCA2_Sprava_Port", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("EZCA2_Sprava_Path", "ezca2Certifikaty/api/v1");

        /// <summary>
        /// Expression-bodied override of the base's get-only value; it returns 0 on every read.
        /// </summary>
        public override string X_VALVIVEX_INVOKE => "0";

        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("EZCA2_Sprava_JwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class EZCA2_Sprava_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.EZCA2_SPRAVA;

        public override bool AuditLogRequired { get; set; }

        private string _serverPath = "ezca2Certifikaty/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
