/*
 * Defines the EZCA2_SPRAVA contracts for the developer and production servers. The two classes
 * differ only in their base class, which supplies the environment settings. Both point at the same
 * API path and start with audit logging turned off.
 */
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.ServerClient.ValvivexServer
{
    /// <summary>
    /// Management contract for the EZCA2_SPRAVA module in the test environment; server id, auth
    /// endpoint and host come from ValvivexServerContract_DEV.
    /// </summary>
    [ComVisible(false)]
    public class EZCA2_Sprava_DeveloperContract : ValvivexServerContract_DEV
    {
        /// <summary>
        /// The path is relative to the server host and is kept per instance, so setting ServerPath
        /// changes only this contract object.
        /// </summary>
        private string _serverPath = "bradelix/ezca2Certifikaty/api/v1";

        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
        public override ModulesEnum Module => ModulesEnum.EZCA2_SPRAVA;
        /// <summary>
        /// The property can be set, but it starts as false, so no audit log is required unless a
        /// caller turns it on.
        /// </summary>
        public override bool AuditLogRequired { get; set; } = false;
    }
    /// <summary>
    /// The production contract uses the same path, module and audit default as the developer
    /// contract; its environment settings come from ValvivexServerContract_PRD.
    /// </summary>
    [ComVisible(false)]
    public class EZCA2_Sprava_ProductionContract : ValvivexServerContract_PRD
    {

        private string _serverPath = "bradelix/ezca2Certifikaty/api/v1";

        public override string ServerPath { get => _serverPath; set => _serverPath = value; }
        public override ModulesEnum Module => ModulesEnum.EZCA2_SPRAVA;
        public override bool AuditLogRequired { get; set; } = false;
    }
}
