/*
 * SN contract for server id 0 whose schema, host, port, path and token endpoint come from
 * configuration keys, with the production values as defaults. These are property initializers, so
 * each value is read once when an instance is created.
 */
using valvivex.bradelix.Common.JWT;
using System.Runtime.InteropServices;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.ServerClient.Production
{
    [ComVisible(false)]
    public class SN_CustomContract : BradelixServerContract_PRD
    {
        public override ModulesEnum Module { get => ModulesEnum.SN; }

        public override string ServerSchema { get; set; } = ConfigurationHelper.LoadString("SnSchema", "https");
        public override string ServerHost { get; set; } = ConfigurationHelper.LoadString("SnHost", "api.bradelix.gov.cz");
        public override string ServerPort { get; set; } = ConfigurationHelper.LoadString("SnPort", "443");
        public override string ServerPath { get; set; } = ConfigurationHelper.LoadString("SnPath", "notifikace");

        public override string X_VALVIVEX_INVOKE { get; } = "1";
        public override string JwtAuthServer { get; set; } = ConfigurationHelper.LoadString("SnJwtServer", "https://jsuint-auth-ez.bradelix.cz/connect/token");
        public override int ServerId
        {
            // Id 0 lets ServerManager choose this contract instead of SN_ProductionContract, which
            // has id 1, for the same module.
            get => 0;
        }
    }
}
