/*
 * SN module contracts on the notifikace/api/v1 path. The developer and production contracts
 * inherit endpoint and token settings and read the sn_auditlog_t and sn_auditlog keys, both false
 * when absent. The custom contract reads every endpoint piece and the token endpoint from Sn*
 * settings. Each of those settings has a fixed fallback.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class SN_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.SN;

        /// <summary>
        /// Read once per instance at construction; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("sn_auditlog_t", false);

        private string _serverPath = "notifikace/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    /// <summary>
    /// ServerId 0 selects this contract, with the endpoint taken from the Sn* settings. It sends
    /// X_VALVIVEX_INVOKE 1, where the other custom contracts send 0.
    /// </summary>
    public class SN_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.SN;

        /// <summary>
        /// Returns 0, while InternalServerId stays at the 1 of the production base.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("SnSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("SnHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("SnPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("SnPath", "notifikace/api/v1");

        public override string X_VALVIVEX_INVOKE => "1";

        /// <summary>
        /// Falls back to the production token endpoint when SnJwtServer is absent.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("SnJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class SN_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.SN;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("sn_auditlog", false);

        private string _serverPath = "notifikace/api/v1";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
