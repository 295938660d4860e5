/*
 * DU connection contracts. The developer and production contracts keep the host, port, schema and
 * token endpoint of their base. Each sets only the module, an audit-log flag read from
 * configuration and the docasneUloziste/api/v1 path. The custom contract instead reads each
 * endpoint piece and the token endpoint from Du* settings. Each of those settings falls back to a
 * fixed default, and the contract reports ServerId 0 and X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class DU_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.DU;

        /// <summary>
        /// Read once when the instance is constructed, from key du_auditlog_t with false when the
        /// key is absent; later changes to the setting reach only new instances, and the setter can
        /// overwrite it.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("du_auditlog_t", false);

        private string _serverPath = "docasneUloziste/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class DU_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.DU;

        /// <summary>
        /// Returns 0 where the production base returns 1, while InternalServerId stays 1 from that
        /// base.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("DuSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("DuHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("DuPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("DuPath", "docasneUloziste/api/v1");

        public override string X_VALVIVEX_INVOKE => "0";

        /// <summary>
        /// If DuJwtServer is absent, this falls back to the same token endpoint the production base
        /// uses.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("DuJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class DU_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.DU;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("du_auditlog", false);

        private string _serverPath = "docasneUloziste/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
