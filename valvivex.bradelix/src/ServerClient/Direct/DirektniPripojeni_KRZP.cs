/*
 * KRZP module contracts on the krzp/api/v2 path. The developer and production contracts keep their
 * base's endpoint and token settings and read the krzp_auditlog_t and krzp_auditlog keys, with
 * false when the key is absent. The custom contract reads schema, host, port, path and token
 * endpoint from Krzp* settings, each with a fixed default. It reports ServerId 0 and
 * X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class KRZP_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.KRZP;

        /// <summary>
        /// Evaluated when the instance is created; later setting changes reach only new instances.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krzp_auditlog_t", false);

        private string _serverPath = "krzp/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class KRZP_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRZP;

        /// <summary>
        /// Returns 0; InternalServerId and Authorization are inherited from the production base.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("KrzpSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("KrzpHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("KrzpPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("KrzpPath", "krzp/api/v2");

        public override string X_VALVIVEX_INVOKE => "0";

        /// <summary>
        /// Read at construction; the default matches the production token endpoint.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("KrzpJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class KRZP_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRZP;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krzp_auditlog", false);

        private string _serverPath = "krzp/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
