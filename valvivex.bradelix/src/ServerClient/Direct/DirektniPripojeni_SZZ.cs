/*
 * SZZ module contracts. The developer and production contracts use the
 * sdilenyZdravotniZaznam/api/v3 path, and audit logging is on by default in both. The developer
 * contract reads szz_auditlog_t with default true, while the production contract reads no key. The
 * custom contract takes its endpoint from Szz* settings, reports ServerId 0 and X_VALVIVEX_INVOKE
 * 0, and leaves audit logging to its base.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class SZZ_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.SZZ;

        /// <summary>
        /// The default is true, so logging stays on unless szz_auditlog_t is present and set to
        /// false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("szz_auditlog_t", true); //pro SZZ je audit log povinny => vyvojovy a testovaci bude taky logovat

        private string _serverPath = "sdilenyZdravotniZaznam/api/v3";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class SZZ_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.SZZ;

        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("SzzSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("SzzHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("SzzPort", "443");

        /// <summary>
        /// Unless SzzPath is set, this path ends in api/v1, while the developer and production
        /// contracts use api/v3.
        /// </summary>
        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("SzzPath", "sdilenyZdravotniZaznam/api/v1");

        public override string X_VALVIVEX_INVOKE => "0";

        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("SzzJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class SZZ_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.SZZ;

        /// <summary>
        /// No configuration key is read, so only an assignment through the setter can turn this
        /// off.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = true; //pro SZZ je audit log povinny

        private string _serverPath = "sdilenyZdravotniZaznam/api/v3";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
