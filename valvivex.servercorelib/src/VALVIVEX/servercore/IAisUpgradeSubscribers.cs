/*
 * Declares a single-method contract that turns a server configuration into a sequence of
 * AisUpgradeInfo entries.
 */
using System.Collections.Generic;
using valvivex.lib;
using SynchroniseUpdates;

namespace valvivex.servercore
{
    public interface IAisUpgradeSubscribers
    {
        IEnumerable<AisUpgradeInfo> GetAisList(IValvivexServerConfig serverConfig);
    }
}
