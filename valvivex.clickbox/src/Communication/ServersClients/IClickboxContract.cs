using System.Collections.Generic;

namespace valvivex.clickbox.Communication.ServersClients
{
    /// <summary>One server of the clickbox service: where it is and how a call signs in to it.</summary>
    internal interface IClickboxContract
    {
        int? ServerId { get; }
        string ServerName { get; }
        string ServerPort { get; }
        string ServerPath { get; }
        string AisType { get; }
        string AisUrl { get; }
        bool UsedValvivexServer { get; }
        bool UseToken { get; }
        AutetificationWrapper Autentification { get; }
        IDictionary<string, string> Headers { get; }
        int Timeout { get; set; }
    }

    /// <summary>A server contract that ClickboxServerManager finds by reflection and picks by server id.</summary>
    internal interface IClickboxContractClient
    {
        bool IsMine(int serverId);
        IClickboxContract GetContract(string aisType, string aisUrl, string serverName, string serverPort);
    }

    internal enum AutentificateMethod { NONE, BASIC, BEARER }

    /// <summary>The Authorization header of a call.</summary>
    internal interface IAuthorization
    {
        AutentificateMethod AutentificateMethod { get; set; }
        string Credentials { get; set; }
        string Autentification { get; set; }
    }
}
