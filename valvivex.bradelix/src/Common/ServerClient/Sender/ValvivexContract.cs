/*
 * Describes a server endpoint: host and port are read from ComStarterCore on each access, while
 * path and protocol are set per contract.
 */
using System;
using System.Runtime.InteropServices;

using valvivex.lib.cgmserver;

namespace valvivex.bradelix.Common.ServerClient.Sender
{
    [ComVisible(false)]
    class ValvivexContract
    {
        public string ServerName
        {
            get
            {
                return ComStarterCore.ValvivexServerName;
            }
        }
        public string ServerPort
        {
            get
            {
                return ComStarterCore.ValvivexServerPort;
            }
        }
        public string ServerPath { get; set; }

        public string GetServerAddress()
        {
            return $"{Enum.GetName(Protokol.GetType(), Protokol).ToLower()}://{ServerName}:{ServerPort}/{ServerPath}";            
        }
        public TransferProtokol Protokol { get; set; } = TransferProtokol.HTTPS;

        public ValvivexContract(string serverPath)
        {
            ServerPath = serverPath;
        }
    }
}
