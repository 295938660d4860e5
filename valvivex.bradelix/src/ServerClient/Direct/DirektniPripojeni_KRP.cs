/*
 * KRP module contracts on the krp/api/v3 path. The developer and production contracts keep their
 * base's endpoint and read the krp_auditlog_t and krp_auditlog keys, both false by default. The
 * custom contract takes every endpoint piece and the token endpoint from Krp* settings. Each
 * setting falls back to a default, and the contract reports ServerId 0 with X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class KRP_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.KRP;

        /// <summary>
        /// Read once per instance at construction; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krp_auditlog_t", false);

        private string _serverPath = "krp/api/v3";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class KRP_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRP;

        /// <summary>
        /// Returns 0, unlike the 1 of the production base, while InternalServerId remains 1.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("KrpSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("KrpHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("KrpPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("KrpPath", "krp/api/v3");

        public override string X_VALVIVEX_INVOKE => "0";

        /// <summary>
        /// Read at construction from KrpJwtServer, falling back to the production token endpoint
        /// when the key is absent.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("KrpJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class KRP_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRP;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krp_auditlog", false);

        private string _serverPath = "krp/api/v3";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
