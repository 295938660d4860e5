/*
 * KRPZS module contracts on the krpzs/api/v2 path. The developer and production contracts inherit
 * their base endpoint and read the krpzs_auditlog_t and krpzs_auditlog keys, both false by
 * default. Among the custom contracts in this namespace, only this one overrides AbsoluteUri; it
 * builds the address from its own Krpzs* settings. It reports ServerId 0 and X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class KRPZS_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.KRPZS;

        /// <summary>
        /// Read once at construction from krpzs_auditlog_t; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krpzs_auditlog_t", false);

        private string _serverPath = "krpzs/api/v2";
        public override string ServerPath{ get => _serverPath; set => _serverPath = value; }
    }

    public class KRPZS_CustomContract : BradelixServerContract_PRD
    {
        public override string AbsoluteUri => $"{ServerSchema}://{ServerHost}:{ServerPort}/{ServerPath}";

        public override ModulesEnum Module => ModulesEnum.KRPZS;

        /// <summary>
        /// Returns 0 where the production base returns 1.
        /// </summary>
        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("KrpzsSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("KrpzsHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("KrpzsPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("KrpzsPath", "krpzs/api/v2");

        public override string X_VALVIVEX_INVOKE => "0";

        /// <summary>
        /// Falls back to the production token endpoint when KrpzsJwtServer is absent.
        /// </summary>
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("KrpzsJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class KRPZS_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRPZS;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("krpzs_auditlog", false);

        private string _serverPath = "krpzs/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
