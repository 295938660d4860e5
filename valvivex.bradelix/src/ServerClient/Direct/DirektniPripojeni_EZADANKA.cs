/*
 * EZ module contracts on the eZadanky/api/v2 path. The two contracts differ only in their base and
 * in the audit-log key they read, ezadanky_auditlog_t or ezadanky_auditlog, with both false when
 * the key is absent.
 */
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Direct
{
    public class EZADANKA_DeveloperContract : BradelixServerContract_DEV
    {
        public override ModulesEnum Module => ModulesEnum.EZ;

        /// <summary>
        /// Evaluated at construction, so a changed setting affects only contracts created
        /// afterwards.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("ezadanky_auditlog_t", false);

        private string _serverPath = "eZadanky/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }

    public class EZADANKA_ProductionContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module => ModulesEnum.EZ;

        public override bool AuditLogRequired { get; set; } = ConfigurationHelper.ReadBool("ezadanky_auditlog", false);

        private string _serverPath = "eZadanky/api/v2";
        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
    }
}
