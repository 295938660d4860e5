/*
 * SN contract on the production defaults, with path notifikace and the inherited server id 1.
 * Audit logging is controlled by the sn_auditlog setting, read once per instance.
 */
using valvivex.bradelix.Common.JWT;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Production
{
    [ComVisible(false)]
    public class SN_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module { get => ModulesEnum.SN; }

        public override string ServerPath { get; set; } = "notifikace";

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("sn_auditlog", false);
    }
}
