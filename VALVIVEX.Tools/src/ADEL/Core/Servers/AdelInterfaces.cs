using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using valvivex.lib.service;
using System.Runtime.InteropServices;
using System.Collections;

namespace VALVIVEX.Tools.ADEL.Core.Servers
{
    /// <summary>
    /// Definice vlastností pro připojení na server ADEL.
    /// </summary>
    [Description("Definice vlastností pro připojení na server ADEL.")]
    [ComVisible(false)]
    internal interface IAdelContract
    {
        /// <summary>
        /// These are read-only; a contract is fixed once GetContract has built it.
        /// </summary>
        string ServerName { get; }
        string ServerPort { get; }
        string ServerPath { get; }
        TransferProtokol Protokol { get; }
        int Timeout { get; }

        string AisType { get; }
        string AisUrl { get; }
        bool UsedValvivexServer { get; }

        AutetificationWrapper Autentification { get; }
        /// <summary>
        /// Hlavičky, které se odesílají v requestu
        /// </summary>
        IDictionary<string, string> Headers { get; }
    }

    /// <summary>
    /// Interface pro identifikace tříd, které definují připojení k serverům ADEL.
    /// </summary>
    [Description("Interface pro identifikace tříd, které definují připojení k serverům ADEL.")]
    [ComVisible(false)]
    internal interface IAdelContractClient
    {
        /// <summary>
        /// Tells whether this client serves the given server id, so a caller can pick one client
        /// among several.
        /// </summary>
        bool IsMine(int serverId);

        /// <summary>
        /// Builds the connection contract from the token and the AIS and server identity passed in.
        /// </summary>
        IAdelContract GetContract(string token, string aisType, string aisUrl, string serverName, string serverPort);
    }
}
