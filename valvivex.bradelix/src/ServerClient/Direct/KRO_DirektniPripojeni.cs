/*
 * KRO module contracts. The developer and production contracts use the registrOpravneni/api/v1
 * path through plain auto-properties rather than a backing field. The developer contract reads the
 * audit-log key ro_auditlog_t and the production contract reads kro_auditlog. The custom contract
 * reads every endpoint piece from Kro* settings and reports ServerId 0 and X_VALVIVEX_INVOKE 0.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class KRO_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.KRO;

        public override string ServerPath { get; set; } = "registrOpravneni/api/v1";
        /// <summary>
        /// Evaluated at construction from ro_auditlog_t; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("ro_auditlog_t", false);
    }

    public class KRO_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRO;

        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("KroSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("KroHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("KroPort", "443");

        /// <summary>
        /// The KroPath default is registrOpravneni alone, while the developer and production
        /// contracts use registrOpravneni/api/v1.
        /// </summary>
        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("KroPath", "registrOpravneni");

        public override string X_VALVIVEX_INVOKE => "0";

        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("KroJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    public class KRO_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.KRO;

        public override string ServerPath { get; set; } = "registrOpravneni/api/v1";
        /// <summary>
        /// Read once at construction from kro_auditlog; an absent key yields false.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("kro_auditlog", false);
    }
}
