using valvivex.bradelix.Helpers;
using valvivex.bradelix.ServerClient.ValvivexServer;

namespace valvivex.bradelix.ServerClient.Direct
{
    /// <summary>
    /// The terminology development contract derives from ValvivexServerContract_DEV, not the Bradelix
    /// base. Its endpoint therefore comes from that base, apart from the /bradelix path.
    /// </summary>
    public class TERMIX_DeveloperContract : ValvivexServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.TERMX;

        public override int ServerId => -1;

        public override bool AuditLogRequired { get; set; }

        public override string ServerPath { get; set; } = "/bradelix";

        public override string X_VALVIVEX_INVOKE => "-1";

        /// <summary>
        /// InternalServerId -3 differs from the -1 used by the Bradelix development base.
        /// </summary>
        public override int InternalServerId { get; set; } = -3;
    }

    /// <summary>
    /// ServerId 0 selects this contract, with the endpoint taken from the TERMX* settings and the
    /// default path termx-fhir.
    /// </summary>
    public class TERMIX_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.TERMX;

        public override int ServerId => 0;

        public override string ServerSchema { get; set; } = ConfigurationHelper.ReadString("TERMXSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.ReadString("TERMXHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.ReadString("TERMXPort", "443");

        public override string ServerPath { get; set; } = ConfigurationHelper.ReadString("TERMXPath", "termx-fhir");

        public override string X_VALVIVEX_INVOKE => "0";

        public override string JwtAuthServer { get; set; } = ConfigurationHelper.ReadString("TERMXJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
    }

    /// <summary>
    /// Production terminology contract. It reads no audit-log key and uses the /bradelix path.
    /// </summary>
    public class TERMIX_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.TERMX;

        public override int ServerId => 1;

        public override bool AuditLogRequired { get; set; }

        public override string ServerPath { get; set; } = "/bradelix";

        public override string X_VALVIVEX_INVOKE => "1";

        /// <summary>
        /// This property is get-only and always returns 3, unlike the settable InternalServerId in
        /// the other contracts.
        /// </summary>
        public override int InternalServerId => 3;
    }
}
