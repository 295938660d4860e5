/*
 * ELP module contracts on the elektronickePosudky/api/v2 path. The developer and production
 * contracts inherit endpoint and token settings and read the elp_auditlog_t and elp_auditlog keys,
 * both false by default. The custom contract reads schema, host, port, path and token endpoint
 * from Elp* settings, each falling back to a fixed default. It reports ServerId 0 and
 * X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class ELP_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.ELP;

        /// <summary>
        /// Read once at construction; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("elp_auditlog_t", false);

        private string _serverPath = "elektronickePosudky/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class ELP_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.ELP;

        /// <summary>
        /// Returns 0; InternalServerId and Authorization come from the production base.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("ElpSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("ElpHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("ElpPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("ElpPath", "elektronickePosudky/api/v2");

        public override string X_VALVIVEX_INVOKE => "0";

        /// <summary>
        /// Read at construction from ElpJwtServer, with the production token endpoint as the
        /// fallback.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("ElpJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class ELP_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.ELP;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("elp_auditlog", false);

        private string _serverPath = "elektronickePosudky/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
